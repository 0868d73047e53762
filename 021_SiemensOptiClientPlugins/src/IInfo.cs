/*
 * Display state for text, tooltip text, tooltip title, enabled and visible. Each property has its
 * own changed event.
 */
using System;

namespace Siemens.OptiClient.Plugins
{
    public interface IInfo
    {
        event EventHandler TextChanged;
        event EventHandler TooltipTextChanged;
        event EventHandler TooltipTitleChanged;
        event EventHandler EnabledChanged;
        event EventHandler VisibleChanged;

        string Text { get; set; }
        string TooltipText { get; set; }
        string TooltipTitle { get; set; }

        bool Enabled { get; set; }
        bool Visible { get; set; }
    }
}
