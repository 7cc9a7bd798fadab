/*
 * Tests that LodShaderSwap's row data and MainVM raise PropertyChanged with the name of each
 * property that is set, in the order set, which is what WPF bindings listen for.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LORVIVIO.TechArt.LodShaderSwap;
using Xunit;

namespace LORVIVIO.TechArt.Tests
{
    public class LodShaderSwapTests
    {
        [Fact]
        public void RowFlagsRaiseTheirOwnNames()
        {
            LodMaterialData row = new LodMaterialData();
            List<string> changed = new List<string>();
            row.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            row.Shader = true;
            row.Normals = true;
            row.FileNames = true;

            Assert.Equal(new[] { "Shader", "Normals", "FileNames" }, changed);
        }

        [Fact]
        public void LodTypeNotifiesBindings()
        {
            // The as-cast gives null if MainVM does not implement INotifyPropertyChanged, and the
            // subscription below would then throw before any assert runs.
            INotifyPropertyChanged vm = new MainVM() as INotifyPropertyChanged;
            List<string> changed = new List<string>();
            vm.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            ((MainVM)vm).LodType = 2;

            Assert.Equal(new[] { "LodType" }, changed);
        }
    }
}
