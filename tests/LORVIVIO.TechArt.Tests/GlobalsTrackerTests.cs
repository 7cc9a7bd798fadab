using LORVIVIO.TechArt.Globals_Tracker;
using Xunit;

namespace LORVIVIO.TechArt.Tests
{
    public class GlobalsTrackerTests
    {
        [Fact]
        public void FilterKeepsCaseInsensitiveMatchesAndEverythingOnEmptyText()
        {
            MainVM vm = new MainVM();
            vm.GlobalList.Add("My_ABC_Var");
            vm.GlobalList.Add("other");

            // "abc" is expected to match My_ABC_Var even though the cases differ.
            vm.textChanged("abc");
            Assert.Equal(new[] { "My_ABC_Var" }, vm.FilteredList);

            vm.textChanged("");
            Assert.Equal(new[] { "My_ABC_Var", "other" }, vm.FilteredList);
        }

        [Fact]
        public void UpdateFilteredListSortsAndDropsTheFilter()
        {
            MainVM vm = new MainVM();
            vm.GlobalList.Add("zeta");
            vm.GlobalList.Add("alpha");
            vm.GlobalList.Add("mid");
            vm.textChanged("zeta");

            // Expected to sort GlobalList in place and rebuild FilteredList with every entry,
            // although "zeta" was the active filter.
            vm.UpdateFilteredList();

            Assert.Equal(new[] { "alpha", "mid", "zeta" }, vm.GlobalList);
            Assert.Equal(new[] { "alpha", "mid", "zeta" }, vm.FilteredList);
        }

        [Fact]
        public void KillGlobalSendsTheKillCommand()
        {
            // Assert.Contains on the array passes only if one captured line equals the command
            // exactly.
            string[] sent = StandardOutput.Capture(() => new MainVM().KillGlobal());

            Assert.Contains("LORVIVIO_Struct.RSTA_Kill_Globals()", sent);
        }
    }
}
