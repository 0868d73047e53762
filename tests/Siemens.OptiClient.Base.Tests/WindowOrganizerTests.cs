/*
 * Checks that WindowOrganizer.GetBounds gives one rectangle per window for a layout, from the
 * working area and a second monitor's area.
 */
using System.Drawing;
using Xunit;

namespace Siemens.OptiClient.Base.Tests
{
    public class WindowOrganizerTests
    {
        [Fact]
        public void LayoutsDivideTheWorkingAreaAndCascadeTheWindowsLeftOver()
        {
            Rectangle area = new Rectangle(0, 0, 1000, 800);
            Rectangle other = new Rectangle(1000, 0, 1200, 900);
            // Two_divided70 splits 1000 px as 700 plus 300, and the third window is cascaded at
            // two thirds of the area, 666 by 533.
            Assert.Equal(new[] { new Rectangle(0, 0, 700, 800), new Rectangle(700, 0, 300, 800), new Rectangle(0, 0, 666, 533) },
                         WindowOrganizer.GetBounds(ArrangeLayout.Two_divided70, 3, area, other));
            // The first window fills the area, and the other monitor's 1200 px are halved at x
            // 1000 and 1600.
            Assert.Equal(new[] { area, new Rectangle(1000, 0, 600, 900), new Rectangle(1600, 0, 600, 900) },
                         WindowOrganizer.GetBounds(ArrangeLayout.Three_2Monitors, 3, area, other));
            // Each cascaded window is offset by 30 px from the one before.
            Assert.Equal(new[] { new Rectangle(0, 0, 666, 533), new Rectangle(30, 30, 666, 533) },
                         WindowOrganizer.GetBounds(ArrangeLayout.Cascade, 2, area, other));
        }
    }
}
