/*
 * Checks that calling Debug on a string raises the static OnDebugMessage event once, carrying the
 * message and the caller's member, full file path and line.
 */
using System.Runtime.CompilerServices;
using Xunit;

namespace ZenroLix.Palette.Tests
{
    public class StringExtensionTests
    {
        [Fact]
        public void DebugRaisesOnDebugMessageWithTheCallersPlace()
        {
            var messages = new List<(string Message, string Member, string Path, int Line)>();
            DebugMessageEventHandler handler = (message, member, path, line) => messages.Add((message, member, path, line));
            StringExtension.OnDebugMessage += handler;
            try
            {
                "flip ended".Debug(); int line = LineOfCall();

                var raised = Assert.Single(messages);
                Assert.Equal("flip ended", raised.Message);
                Assert.Equal(nameof(DebugRaisesOnDebugMessageWithTheCallersPlace), raised.Member);
                Assert.Equal(line, raised.Line);
                Assert.True(Path.IsPathRooted(raised.Path));
                Assert.Equal("StringExtensionTests.cs", Path.GetFileName(raised.Path));
            }
            finally
            {
                // The event is static, so the handler is removed even when an assertion fails,
                // keeping other tests from filling this list.
                StringExtension.OnDebugMessage -= handler;
            }
        }

        /// <summary>
        /// Called on the same line as Debug, so the line filled in here matches the one Debug
        /// reports.
        /// </summary>
        private static int LineOfCall([CallerLineNumber] int line = 0) => line;
    }
}
