namespace Gvr.Internal
{
    /// Source of controller state.
    internal interface IControllerProvider
    {
        /// Called when the app is paused.
        void OnPause();

        /// Called when the app is resumed.
        void OnResume();

        /// Fills the given state with the current controller state.
        void ReadState(ControllerState outState);
    }
}
