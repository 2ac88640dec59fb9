/*
 * Tests the shared helpers. ItemList parses "|"-separated text and moves items.
 * UniqueNamingCollection hands out numbered names while ignoring case. AbstractAction runs only
 * when enabled and raises StatusChanged only on a real change. ActionContainer finds the
 * container's actions by type and by name.
 */
using System.Collections.Generic;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using JALMENIA.Commons;
using Xunit;

namespace ScreenArchitect.Tests.Commons
{
    /// <summary>
    /// Records the argument dictionary of each invocation that reaches DoInvoke. Its display text
    /// is the name followed by " text".
    /// </summary>
    public class CountingAction : AbstractAction
    {
        public readonly List<Dictionary<string, object>> Calls = new List<Dictionary<string, object>>();

        public CountingAction(string name, ActionStatus status) : base(name, name + " text", status) {}

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            Calls.Add(args);
        }
    }

    public class OtherAction : CountingAction
    {
        /// <summary>
        /// The parameterless constructor lets the container build this action by type alone.
        /// </summary>
        public OtherAction() : base("Test.Other", ActionStatus.Enabled) {}
    }

    public class CommonsTests
    {
        [Fact]
        public void An_item_list_parses_formats_and_moves_items()
        {
            // The empty entry between the two bars is dropped, so "a|b||c" holds three items and
            // formats back as "a|b|c".
            var list = new ItemList<string>("a|b||c");
            Assert.Equal("a|b|c", list.ToString());

            // Move(0, 2) takes "a" from the front and puts it at index 2: a b c becomes b c a.
            // Move(2, 0) reverses this.
            list.Move(0, 2);
            Assert.Equal(new[] { "b", "c", "a" }, list.ToArray());
            list.Move(2, 0);
            Assert.Equal("a|b|c", list.ToString());

            Assert.Equal(new[] { 1, 2 }, new ItemList<int>("1|2").ToArray());
        }

        [Fact]
        public void Unique_names_get_the_first_free_number_ignoring_case()
        {
            // "FORM" matches "Form" and "FORM0" matches "form0" when case is ignored, so the first
            // free name is "FORM1". "Label" is free as it stands, and once handed out, the next
            // request gets "Label0".
            var names = new UniqueNamingCollection(new[] { "Form", "form0" });

            Assert.Equal("FORM1", names.GetUniqueName("FORM"));
            Assert.Equal("Label", names.GetUniqueName("Label"));
            Assert.Equal("Label0", names.GetUniqueName("Label"));
        }

        [Fact]
        public void An_action_ignores_invoke_unless_enabled()
        {
            var action = new CountingAction("Test.Action", ActionStatus.Disabled);
            int changes = 0;
            action.StatusChanged += (s, e) => changes++;

            action.Invoke(null);
            action.Status = ActionStatus.Unavailable;
            action.Invoke(null);
            Assert.Empty(action.Calls);

            // Setting Enabled twice raises StatusChanged only once. The two changes counted are
            // Disabled to Unavailable and Unavailable to Enabled.
            action.Status = ActionStatus.Enabled;
            action.Status = ActionStatus.Enabled;
            action.Invoke(null);
            Assert.NotNull(Assert.Single(action.Calls));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void The_action_container_finds_the_container_s_actions_by_type_and_by_name()
        {
            var container = new WindsorContainer();
            var actions = new ActionContainer(container.Kernel);
            // OtherAction is registered by its type, and CountingAction as an IAction instance.
            // Both are found through the kernel.
            container.Register(Component.For<OtherAction>(), Component.For<IAction>().Instance(new CountingAction("Test.Counting", ActionStatus.Enabled)));

            var other = (OtherAction)actions[typeof(OtherAction)];
            Assert.Same(other, actions["Test.Other"]);
            Assert.Same(container.Resolve<OtherAction>(), other);
            Assert.Equal("Test.Counting", actions[typeof(CountingAction)].Name);
            // An unknown name yields null rather than an exception.
            Assert.Null(actions["Test.Missing"]);

            actions.InvokeAction(typeof(OtherAction));
            Assert.Single(other.Calls);
        }
    }
}
