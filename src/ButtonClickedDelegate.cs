/*
 * Callback type for a click handler taking and returning nothing.
 */
namespace Assets
{
    public delegate void ButtonClickedDelegate();
}
