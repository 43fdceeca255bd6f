/*
 * Checks DragHandler through its IDragHandler interface: each test passes region lists with a fake
 * IBrowser and probes the Region objects collected from RegionsChanged with IsVisible. xUnit
 * builds a new instance per test, so each starts with a fresh handler and an empty list.
 */
using System.Collections.Generic;
using System.Drawing;
using CefSharp;
using Xunit;

namespace ThermoFisher.Xcalibur.Controls.Tests
{
    public class DragHandlerTests
    {
        private class PopupBrowser : IBrowser
        {
            public bool IsPopup { get; set; }
        }

        /// <summary>
        /// Traced: the first strip covers x 0 to 100, the second cuts 80 to 100 out, the third adds
        /// 90 to 95 back, so (85,2) is outside and (92,7) inside.
        /// </summary>
        private static readonly DraggableRegion[] Regions =
        {
            new DraggableRegion(0, 0, 100, 20, true),
            new DraggableRegion(80, 0, 20, 20, false),
            new DraggableRegion(90, 5, 5, 5, true),
        };

        private readonly DragHandler _handler = new DragHandler();
        private readonly List<Region> _raised = new List<Region>();

        public DragHandlerTests()
        {
            _handler.RegionsChanged += _raised.Add;
        }

        /// <summary>
        /// The web browser and frame arguments are null; only the fake browser's IsPopup varies.
        /// </summary>
        private void RegionsChanged(IList<DraggableRegion> regions, bool isPopup = false)
        {
            ((IDragHandler)_handler).OnDraggableRegionsChanged(null, new PopupBrowser { IsPopup = isPopup }, null, regions);
        }

        [Fact]
        public void RectanglesAreAddedAndCutInListOrder()
        {
            RegionsChanged(Regions);

            var region = Assert.Single(_raised);
            Assert.True(region.IsVisible(10, 10));
            Assert.False(region.IsVisible(85, 2));
            Assert.True(region.IsVisible(92, 7));
            Assert.False(region.IsVisible(10, 30));
        }

        [Fact]
        public void LeadingNonDraggableAreaIsNotDraggable()
        {
            // The non-draggable strip comes first, so it cuts from an empty area and the later
            // draggable strip still covers x 45.
            RegionsChanged(new[] { new DraggableRegion(0, 0, 50, 20, false), new DraggableRegion(40, 0, 60, 20, true) });

            var region = Assert.Single(_raised);
            Assert.False(region.IsVisible(10, 10));
            Assert.True(region.IsVisible(45, 10));
        }

        [Fact]
        public void NoDraggableAreaGivesNull()
        {
            RegionsChanged(null);
            RegionsChanged(new DraggableRegion[0]);

            Assert.Collection(_raised, Assert.Null, Assert.Null);
        }

        [Fact]
        public void PopupOrDisposedHandlerRaisesNothing()
        {
            RegionsChanged(Regions, isPopup: true);
            _handler.Dispose();
            RegionsChanged(Regions);

            Assert.Empty(_raised);
        }
    }
}
