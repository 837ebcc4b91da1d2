using System.IO;

namespace ZenroLix.Palette
{
    /// <summary>
    /// A single event arg generic extension should be
    /// </summary>
    /// <param name="message"></param>
    /// <param name="memberName"></param>
    /// <param name="sourceFilePath"></param>
    /// <param name="sourceLineNumber"></param>
    public delegate void DebugMessageEventHandler(string message, string memberName, string sourceFilePath, int sourceLineNumber);

    /// <summary>
    /// Our universal extensions
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Definition of event of debug message
        /// </summary>
        public static event DebugMessageEventHandler OnDebugMessage;

        /// <summary>
        /// Get or set with sourcefilepath return shorted filepath blahblah.cs instead long filepath
        /// </summary>
        public static bool ShortFilePath { get; set; } = true;

        /// <summary>
        /// Our main debug output with sumup outputs
        /// </summary>
        /// <param name="message">Message in but</param>
        /// <param name="memberName">Member name from Call Member Attribute</param>
        /// <param name="sourceFilePath">Filepath where is call located</param>
        /// <param name="sourceLineNumber">Line number where is </param>
        public static void Debug(this string message
            , [System.Runtime.CompilerServices.CallerMemberName] string memberName = ""
            , [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = ""
            , [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // With ShortFilePath set, only the file name is written, for example "Clock.cs" rather
            // than the full path.
            string fileName = ShortFilePath ? Path.GetFileName(sourceFilePath) : sourceFilePath;
            // The line holds the local time, file, member, line number and message.
            System.Diagnostics.Debug.WriteLine($"{DateTime.Now.ToString()} - {fileName} :  {memberName}({sourceLineNumber}) = {message}");
            // Subscribers always get the full source path, whatever ShortFilePath is set to.
            OnDebugMessage?.Invoke(message, memberName, sourceFilePath, sourceLineNumber);
        }
    }
}
