/*
 * Message box kinds: MB_OK hides the No button, MB_YESNO shows both.
 */
namespace THEGUILIB
{
    public class DefineClass {

        public enum MessageBoxType
        {
            MB_OK,
            MB_YESNO,
        }
    }
}
