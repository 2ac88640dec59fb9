using System.Collections.Generic;
using JALMENIA.Commons;
using Xunit;

namespace ScreenArchitect.Tests.Commons
{
    public class CountingAction : AbstractAction
    {
        public readonly List<Dictionary<string, object>> Calls = new List<Dictionary<string, object>>();

        public CountingAction(string name, ActionStatus status) : base(name, name + " text", status) {}

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            Calls.Add(args);
        }
    }

    public class CommonsTests
    {
        [Fact]
        public void An_item_list_parses_formats_and_moves_items()
        {
            var list = new ItemList<string>("a|b||c");
            Assert.Equal("a|b|c", list.ToString());

            list.Move(0, 2);
            Assert.Equal(new[] { "b", "c", "a" }, list.ToArray());
            list.Move(2, 0);
            Assert.Equal("a|b|c", list.ToString());

            Assert.Equal(new[] { 1, 2 }, new ItemList<int>("1|2").ToArray());
        }

        [Fact]
        public void Unique_names_get_the_first_free_number_ignoring_case()
        {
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

            action.Status = ActionStatus.Enabled;
            action.Status = ActionStatus.Enabled;
            action.Invoke(null);
            Assert.NotNull(Assert.Single(action.Calls));
            Assert.Equal(2, changes);
        }
    }
}
