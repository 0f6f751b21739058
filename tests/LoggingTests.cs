/*
 * Checks Logging's output by routing Trace output into a listener that keeps each WriteLine call
 * and ignores Write. Capture adds that listener only while one action runs, so each test sees just
 * its own lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using UpdaterWrapperDotNet.Utilities;
using Xunit;

namespace UpdaterWrapperDotNet.Tests
{
    public class LoggingTests
    {
        private class LineListener : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { Lines.Add(message); }
        }

        private static List<string> Capture(Action log)
        {
            var listener = new LineListener();
            Trace.Listeners.Add(listener);
            // The finally removes the listener even if the action throws, so it stops collecting
            // for later tests.
            try { log(); }
            finally { Trace.Listeners.Remove(listener); }
            return listener.Lines;
        }

        [Fact]
        public void InfoWritesOneCommaSeparatedLine()
        {
            var lines = Capture(() => Logging.Info("checking"));

            Assert.Single(lines);
            Process process = Process.GetCurrentProcess();
            // Expected line: millisecond timestamp, level, process name with its id and a second
            // number in parentheses, then the message, all comma separated.
            Match m = Regex.Match(lines[0], @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3},info," +
                Regex.Escape(process.ProcessName) + @" \(" + process.Id + @"/(\d+)\),checking$");
            Assert.True(m.Success, lines[0]);
            // The number after the slash must parse as a non-zero unsigned value.
            Assert.NotEqual(0u, uint.Parse(m.Groups[1].Value));
        }

        [Fact]
        public void ExceptionLogsItsMessageAndItsFirstInnerMessageAndNullNothing()
        {
            var lines = Capture(() =>
            {
                // The exception is nested three deep, but only two lines are expected, so "deep"
                // is never logged, and the null call adds no line.
                Logging.Exception(new Exception("outer", new Exception("inner", new Exception("deep"))));
                Logging.Exception(null);
            });

            Assert.Equal(2, lines.Count);
            Assert.Matches(",fatal,.*\\),outer$", lines[0]);
            Assert.Matches(",fatal,.*\\),inner$", lines[1]);
        }
    }
}
