/*
 * Plain data holder for start time, screen-off and notification counts; TttForm serializes it to
 * JSON in user settings.
 */
using System;
using System.Collections.Generic;

namespace TwentyTwentyTwenty
{
    class AppUsageInfo
    {
        public DateTime AppStartTime { get; set; }
        public int TimesScreenTurnedOff { get; set; } = 0;
        public int TimesUserNotified { get; set; } = 0;
        public bool IsAppRunning { get; set; } = false;
        public List<DateTime> AllAppStartTime { get; set; }
    }
}
