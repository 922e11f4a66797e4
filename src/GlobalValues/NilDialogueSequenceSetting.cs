/*
 * Supplies default show, hide and loop mode strings as writable statics, so a reassignment changes
 * them everywhere.
 */
namespace GlobalValues
{
    public static class NilDialogueSequenceSetting
    {
        // Shows
        public static string DoozySequenceShowModeDefault = "fade";
        // Hides
        public static string DoozySequenceHideModeDefault = "fade";
        // Loops
        public static string DoozySequenceLoopModeDefault = "move";
    }
}
