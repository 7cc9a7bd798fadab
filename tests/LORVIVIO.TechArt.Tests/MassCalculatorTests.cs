/*
 * Tests for the mass calculator's ViewModel. They cover adding collision parts, rounding of part
 * and total masses, updating a part found by name, a surface index of -1, and the command sent to
 * 3ds Max when the selection changes.
 */
using System.Linq;
using LORVIVIO.TechArt.MassCalculator;
using Xunit;

namespace LORVIVIO.TechArt.Tests
{
    public class MassCalculatorTests
    {
        [Fact]
        public void AddingPartsSumsTheTotalShownToTwoPlaces()
        {
            ViewModel vm = new ViewModel();
            vm.add_colObj("Bx", "Box01", 1, 2938.0044);
            vm.add_colObj("Me", "Mesh01", 0, 2871.003);

            // 2938.0044 is expected to be stored as 2938.004, and the total 2938.0044 + 2871.003 =
            // 5809.0074 is expected to be shown as 5809.01.
            Assert.Equal(2938.004, vm.CollObjects[0].Mass);
            Assert.Equal(5809.01, vm.TotalMass);
        }

        [Fact]
        public void ChangeMassUpdatesTheNamedPartAndIgnoresAnUnknownName()
        {
            ViewModel vm = new ViewModel();
            vm.add_colObj("Bx", "Box01", 0, 10);
            vm.add_colObj("Me", "Mesh01", 0, 20);

            // The arguments are the part name, its new surface index and its new mass. The total
            // is expected to follow: 10 + 5 = 15.
            vm.change_mass("Mesh01", 1, 5);
            CollisionObject mesh = vm.CollObjects.Single(x => x.Name == "Mesh01");
            Assert.Equal(5, mesh.Mass);
            Assert.Equal(1, mesh.SurfaceIdx);
            Assert.Equal(15, vm.TotalMass);

            vm.change_mass("Missing", 1, 100);
            Assert.Equal(15, vm.TotalMass);
        }

        [Fact]
        public void SurfaceIndexMinusOneMarksARexMaterialAtIndexZero()
        {
            ViewModel vm = new ViewModel();
            vm.add_colObj("Cy", "Cyl01", -1, 1);
            vm.add_colObj("Bx", "Box01", 2, 1);

            Assert.True(vm.CollObjects[0].IsRexMaterial);
            Assert.Equal(0, vm.CollObjects[0].SurfaceIdx);
            Assert.False(vm.CollObjects[1].IsRexMaterial);
            Assert.Equal(2, vm.CollObjects[1].SurfaceIdx);
        }

        [Fact]
        public void SelectingAPartSendsSelectionChanged()
        {
            ViewModel vm = new ViewModel();

            // The whole captured array is compared, so this also proves that setting SelectedIdx
            // sends no other line.
            string[] sent = StandardOutput.Capture(() => vm.SelectedIdx = 1);

            Assert.Equal(new[] { "MassCalculator.CmdMan #SelectionChanged" }, sent);
        }
    }
}
