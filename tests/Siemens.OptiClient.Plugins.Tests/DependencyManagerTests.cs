/*
 * Three provider plug-ins declare by attribute what they indicate, exclude or require, and the
 * tests check how the static dependency manager judges the listed plug-ins against one another.
 * The manager's list is shared static state, so the constructor and Dispose both clear it, and
 * each test sees only what it added itself. The PluginType values are loaded from this test
 * assembly's file by full type name.
 */
using System;
using Siemens.OptiClient.Plugins.Dependencies;
using Siemens.OptiClient.Plugins.Providers;
using Xunit;

namespace Siemens.OptiClient.Plugins.Tests
{
    [PluginDescription("Phone provider")]
    [Indication("phone")]
    public class PhoneProvider : Provider
    {
        public PhoneProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param) { }
    }

    /// <summary>
    /// Indicates softphone but excludes phone, so it conflicts with PhoneProvider whenever both are
    /// listed.
    /// </summary>
    [PluginDescription("Softphone provider")]
    [Indication("softphone"), Exclusion("phone")]
    public class SoftphoneProvider : Provider
    {
        public SoftphoneProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param) { }
    }

    /// <summary>
    /// Requires phone, which only a listed plug-in indicating phone can meet.
    /// </summary>
    [PluginDescription("Phone controls")]
    [Requirement("phone")]
    public class PhoneControlsProvider : Provider
    {
        public PhoneControlsProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param) { }
    }

    public class DependencyManagerTests : IDisposable
    {
        private readonly PluginType m_phone = Load(typeof(PhoneProvider));
        private readonly PluginType m_softphone = Load(typeof(SoftphoneProvider));
        private readonly PluginType m_controls = Load(typeof(PhoneControlsProvider));

        public DependencyManagerTests()
        {
            DependencyManager.Clear();
        }

        public void Dispose()
        {
            DependencyManager.Clear();
        }

        /// <summary>
        /// Builds the plug-in description from the assembly file at the type's location, looked up
        /// by the type's full name.
        /// </summary>
        private static PluginType Load(Type type)
        {
            return PluginType.GetTypeFromFile(type.Assembly.Location, type.FullName);
        }

        [Fact]
        public void PluginExcludingAListedIndicationIsInvalidButNotTheOtherWayRound()
        {
            DependencyManager.Add(m_phone);
            DependencyManager.Add(m_softphone);

            // Softphone excludes phone, which is listed, so softphone can't be added. Phone
            // excludes nothing, so it can.
            Assert.False(DependencyManager.CanBeAdded(m_softphone, false));
            Assert.True(DependencyManager.CanBeAdded(m_phone, false));
            Assert.Equal(new[] { m_phone }, DependencyManager.GetExcludingPlugins(m_softphone));
            Assert.Equal(new[] { m_phone }, DependencyManager.GetValidPlugins());

            // Removing invalid plug-ins drops softphone, and adding it again leaves it invalid for
            // as long as phone is listed.
            DependencyManager.RemoveInvalidPlugins();
            DependencyManager.Add(m_softphone);
            Assert.Equal(new[] { m_phone }, DependencyManager.GetValidPlugins());
        }

        [Fact]
        public void RequirementIsMetOnlyByAListedPluginIndicatingIt()
        {
            DependencyManager.Add(m_controls);

            // With true the check fails while no listed plug-in indicates phone. With false the
            // same plug-in passes.
            Assert.False(DependencyManager.CanBeAdded(m_controls, true));
            Assert.True(DependencyManager.CanBeAdded(m_controls, false));
            Assert.Empty(DependencyManager.GetRequiredPlugins(m_controls));

            DependencyManager.Add(m_softphone);
            DependencyManager.Add(m_phone);
            Assert.True(DependencyManager.CanBeAdded(m_controls, true));
            // Softphone indicates only softphone, so phone is the one plug-in that meets the
            // requirement.
            Assert.Equal(new[] { m_phone }, DependencyManager.GetRequiredPlugins(m_controls));

            // Once phone is gone, controls lose their requirement and softphone loses its
            // conflict, so cleanup keeps softphone alone.
            DependencyManager.Remove(m_phone);
            DependencyManager.RemoveInvalidPlugins();
            Assert.Equal(new[] { m_softphone }, DependencyManager.GetValidPlugins());
        }
    }
}
