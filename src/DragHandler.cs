/*
 * Combines the draggable-area rectangles that Chromium reports for a non-popup browser into one
 * System.Drawing.Region and raises RegionsChanged with it. Dispose drops all subscribers, and
 * OnDragEnter returns false for every drag.
 */
using System;
using System.Collections.Generic;
using CefSharp;
using CefSharp.Enums;

namespace ThermoFisher.Xcalibur.Controls
{
    public class DragHandler  : IDragHandler, IDisposable
    {
        public event Action<System.Drawing.Region> RegionsChanged;

        void IDragHandler.OnDraggableRegionsChanged(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame,
            IList<DraggableRegion> regions)
        {
            // Popup browsers are ignored, and no event is raised for them.
            if (!browser.IsPopup)
            {
                // Stays null until the first draggable area, so listeners receive null for no
                // draggable area.
                System.Drawing.Region region = null;
                if (regions != null && regions.Count > 0)
                {
                    foreach (var dragRegion in regions)
                    {
                        var rect = new System.Drawing.Rectangle(dragRegion.X, dragRegion.Y, dragRegion.Width, dragRegion.Height);
                        if (region == null)
                        {
                            // Order matters. Non-draggable rectangles seen before the first
                            // draggable one are dropped, and later ones are cut from what has been
                            // built so far. Example: [A draggable, B not, C draggable] gives (A
                            // minus B) union C, so any part of C overlapping B stays draggable.
                            region = dragRegion.Draggable ? new System.Drawing.Region(rect) : null;
                        }
                        else
                        {
                            if (dragRegion.Draggable)
                            {
                                region.Union(rect);
                            }
                            else
                            {
                                region.Exclude(rect);
                            }
                        }
                    }
                }

                RegionsChanged?.Invoke(region);
            }
        }

        public void Dispose()
        {
            // Clearing the event releases every subscriber, so the handler no longer keeps them
            // referenced.
            RegionsChanged = null;
        }

        public bool OnDragEnter(IWebBrowser chromiumWebBrowser, IBrowser browser, IDragData dragData, DragOperationsMask mask)
        {
            // Returning false leaves each drag to default handling.
            return false;
        }
    }
}
