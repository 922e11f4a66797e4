/*
 * Two const limits, 10000 message text and 100 log files, whose values are built into callers at
 * compile time.
 */
namespace GlobalValues
{
    public class PROTOTYPE_PARAMETER
    {
        public const int MSG_TEXT_MAX = 10000;
        public const int LOG_FILE_MAX = 100;      
    }
}
