/*
 * Window whose ShowExitWindow just runs the inherited Show of WindowController.
 */
namespace Assets
{
    public class ExitWindowController : WindowController
    {
        public void ShowExitWindow()
        {
            Show();
        }
    }
}
