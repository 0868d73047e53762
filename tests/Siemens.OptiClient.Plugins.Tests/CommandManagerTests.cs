/*
 * Checks three things: the global registry of command managers, the lookup of commands by id, and
 * the order in which a manager sorts its commands. Every test gets a fresh id, because xUnit
 * builds a new instance of the class for each test. Managers registered globally in one test
 * therefore never meet those of another.
 */
using System;
using Siemens.OptiClient.Common.Commands;
using Xunit;

namespace Siemens.OptiClient.Plugins.Tests
{
    public class CommandManagerTests
    {
        /// <summary>
        /// Exists only to reach the base constructor, which takes a fixed second argument "Test"
        /// and the flag that decides whether the manager is put in the global registry.
        /// </summary>
        private class TestCommandManager : CommandManager
        {
            public TestCommandManager(string sId, bool bAddToGlobal) : base(sId, "Test", bAddToGlobal) { }
        }

        /// <summary>
        /// Format "N" gives 32 hex digits without hyphens, so the id differs in every test.
        /// </summary>
        private readonly string m_sId = "Test" + Guid.NewGuid().ToString("N");

        [Fact]
        public void RegisteredManagerHandsOutItsCommandsByIds()
        {
            TestCommandManager manager = new TestCommandManager(m_sId, true);
            Command command = new Command("Dial", 1, "Dial", "Dial a number");
            manager.Add(command);

            Assert.Same(manager, CommandManager.GetManager(m_sId));
            Assert.Same(command, Command.GetCommand(m_sId, "Dial"));
            Assert.Equal(m_sId, command.ManagerId);
            Assert.Null(manager.GetCommand("Hangup"));
        }

        [Fact]
        public void SecondManagerUnderAnIdIsRefusedAndUnregisteredOnesAreNotFound()
        {
            TestCommandManager first = new TestCommandManager(m_sId, true);

            Assert.Throws<ArgumentException>(() => new TestCommandManager(m_sId, true));
            Assert.Same(first, CommandManager.GetManager(m_sId));

            string sLocalId = m_sId + "Local";
            // With the flag false the manager is built but never registered, so a lookup by its id
            // returns null.
            new TestCommandManager(sLocalId, false);
            Assert.Null(CommandManager.GetManager(sLocalId));
            Assert.Throws<ArgumentException>(() => new TestCommandManager("", true));
        }

        [Fact]
        public void CommandsSortByPriorityThenText()
        {
            TestCommandManager manager = new TestCommandManager(m_sId, false);
            Command b = new Command("b", 2, "Beta", "");
            Command a = new Command("a", 2, "Alpha", "");
            Command c = new Command("c", 1, "Zulu", "");
            manager.Add(b);
            manager.Add(a);
            manager.Add(c);

            // Priority 1 comes before 2, and between the two priority-2 commands the text Alpha
            // comes before Beta. Inserting b, a, c therefore still yields c, a, b.
            Assert.Equal(new[] { c, a, b }, manager.ItemsSorted);
        }
    }
}
