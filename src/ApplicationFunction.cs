using System.Windows.Threading;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Contain several static functions
    /// </summary>
    public static class ApplicationFunction
    {
        /// <summary>
        /// One cached delegate is shared by every DoEvents call.
        /// </summary>
        private static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

        /// <summary>
        /// http://stackoverflow.com/questions/180101/how-do-i-do-events-in-wpf
        /// 
        /// Another working function how can I realize
        /// (from WinForms)
        /// Application.DoEvents()
        /// (in WPF)
        /// http://stackoverflow.com/questions/180101/how-do-i-do-events-in-wpf
        /// </summary>
        public static void DoEvents()
        {
            // Create new nested message pump.
            DispatcherFrame nestedFrame = new DispatcherFrame();
            // Dispatch a callback to the current message queue, when getting called,
            // this callback will end the nested message loop.
            // note that the priority of this callback should be lower than the that of UI event messages.
            DispatcherOperation exitOperation = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallback, nestedFrame);
            // pump the nested message loop, the nested message loop will immediately dispatch the ExitFrameOperation above.
            Dispatcher.PushFrame(nestedFrame);

            // if the operation is not completed, abort it.
            if (!exitOperation.Status.Equals(DispatcherOperationStatus.Completed))
            {
                exitOperation.Abort();
            }
        }

        /// <summary>
        /// https://stackoverflow.com/questions/29243624/dispatcher-pushframe-doesnt-work/29247326#29247326
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private static object ExitFrame(object state)
        {
            var frame = state as DispatcherFrame;
            // Exit the nested message loop.
            frame.Continue = false;
            return null;
        }
    }
}
