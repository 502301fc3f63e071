/*
 * Callback signature for key-down hook events, which carry a HookKeyDownEventArgs.
 */
namespace draterex.utils.input {
    public delegate void HookKeyDownHandler(object sender, HookKeyDownEventArgs e);
}
