/*
 * Checks RelayCommand: Execute passes its parameter to the action, CanExecute is true without a
 * predicate and otherwise returns the predicate's answer, and a null action throws from the
 * constructor.
 */
using System;
using UpdaterWrapperDotNet.WPFDialogs;
using Xunit;

namespace UpdaterWrapperDotNet.Tests
{
    public class RelayCommandTests
    {
        [Fact]
        public void ExecuteHandsItsParameterToTheAction()
        {
            object received = null;
            new RelayCommand(p => received = p).Execute("go");
            Assert.Equal("go", received);
        }

        [Fact]
        public void CanExecuteIsTrueWithoutPredicateAndThePredicatesAnswerOtherwise()
        {
            Assert.True(new RelayCommand(p => { }).CanExecute(null));
            // The predicate accepts only the string "yes", so one command answers both true and
            // false.
            var command = new RelayCommand(p => { }, p => "yes".Equals(p));
            Assert.True(command.CanExecute("yes"));
            Assert.False(command.CanExecute("no"));
        }

        [Fact]
        public void ANullActionIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => new RelayCommand(null));
        }
    }
}
