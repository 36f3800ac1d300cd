// Stands in for Android's screen in the host example: it shows the current page (a modal page, the Shell's or
// navigation page's current page) as text lines, numbers what can be tapped, typed into or picked, and delivers
// those inputs as Android's renderers would (focus, values set from the platform, clicks, taps, row taps).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace AndroidHost
{
    /// <summary>
    /// Each Show rebuilds the numbered controls from scratch, so a number given by one Show stays
    /// valid only until the next Show. Show picks the page to display (the top modal page,
    /// otherwise the Shell's or navigation page's current page), lays it out at the screen size and
    /// prints its title and the Shell menu. Lines then walks the element tree depth first, so
    /// numbers run in on-screen order from 1. Each number goes into Controls with the tap, type or
    /// pick action that Program.Execute looks up. Typed and picked values go in through
    /// SetValueFromRenderer, and the static focused field tracks which single element has the
    /// focus.
    /// </summary>
    internal static class Screen
    {
        internal sealed class Control
        {
            public VisualElement Element;
            public Action<string> Tap;
            public Action<string> Type;
            public Action<string> Pick;
        }

        internal static readonly Dictionary<int, Control> Controls = new Dictionary<int, Control>();
        private static Context context;
        private static VisualElement focused;

        public static void Show(Context activity)
        {
            context = activity;
            Controls.Clear();
            Page main = Application.Current?.MainPage;
            if (main == null)
            {
                Console.WriteLine("=== (starting) ===");
                return;
            }
            Page page = main.Navigation.ModalStack.LastOrDefault() ?? main;
            if (page is Shell shell) page = shell.CurrentPage ?? page;
            if (page is NavigationPage navigation) page = navigation.CurrentPage;
            // Every element on the page has its platform view, and the screen gives the page its size, as
            // Android's renderers and layout pass do.
            foreach (VisualElement element in ((IElementController)page).Descendants().OfType<VisualElement>().Append(page)) element.IsPlatformEnabled = true;
            page.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
            Console.WriteLine("=== " + page.Title + " (" + page.GetType().Name + ")" + (main is Shell at ? "  " + at.CurrentState?.Location : "") + " ===");
            if (main is Shell menu)
            {
                Console.WriteLine("menu: " + string.Join("  ", menu.Items.SelectMany(i => i.Items).SelectMany(s => s.Items).Select(c => c.Title + " = //" + c.Route)));
            }
            View titleView = Shell.GetTitleView(page);
            foreach (string line in (titleView != null ? Lines(titleView) : new List<string>()).Concat(Lines(page)))
            {
                Console.WriteLine("  " + line.Replace("\n", "\n    "));
            }
        }

        public static string Describe(object dialog)
        {
            return Dialog(dialog).Replace("\n", "\n    ");
        }

        private static string Dialog(object dialog)
        {
            if (dialog is AlertArguments alert)
            {
                return "[alert] " + alert.Title + ": " + alert.Message + "  -> answer " + (alert.Accept != null ? alert.Accept + " / " : "") + alert.Cancel;
            }
            ActionSheetArguments sheet = (ActionSheetArguments)dialog;
            return "[choose] " + sheet.Title + ": " + string.Join(", ", sheet.Buttons.Select((b, i) => i + "=" + b))
                + (sheet.Destruction != null ? ", " + sheet.Destruction : "") + (sheet.Cancel != null ? "  (" + sheet.Cancel + ")" : "");
        }

        /// <summary>The element's text lines; visible controls get numbers. A horizontal stack is one line.</summary>
        private static List<string> Lines(Element element)
        {
            List<string> lines = new List<string>();
            if (element is VisualElement visual)
            {
                if (!visual.IsVisible) return lines;
                if (Platform.GetRenderer(visual) == null)
                {
                    var renderer = Platform.CreateRendererWithContext(visual, context);
                    if (renderer != null) Platform.SetRenderer(visual, renderer);
                }
            }
            switch (element)
            {
                case Label label:
                    string text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrEmpty(text)) lines.Add(text);
                    break;
                case Button button:
                    lines.Add(Number(button, tap: _ => ((IButtonController)button).SendClicked()) + "<" + button.Text + ">" + (button.IsEnabled ? "" : " (disabled)"));
                    break;
                case Entry entry:
                    // A read-only field takes no typing.
                    lines.Add(Number(entry, type: entry.IsReadOnly ? null : t => Type(entry, Entry.TextProperty, t)) + "[" + entry.Placeholder + ": "
                        + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text) + "]");
                    break;
                case Picker picker:
                    lines.Add(Number(picker, pick: i =>
                    {
                        if (int.TryParse(i, out int index) && index >= 0 && index < picker.Items.Count) Pick(picker, Picker.SelectedIndexProperty, index);
                        else Console.WriteLine("pick an index from 0 to " + (picker.Items.Count - 1));
                    }) + picker.Title + ": "
                        + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "-")
                        + "  (" + string.Join(", ", picker.Items.Select((item, i) => i + "=" + item)) + ")");
                    break;
                case DatePicker date:
                    lines.Add(Number(date, type: t =>
                    {
                        if (DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value)) Pick(date, DatePicker.DateProperty, value);
                        else Console.WriteLine("type a date: yyyy-MM-dd");
                    })
                        + "date " + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                    break;
                case TimePicker time:
                    lines.Add(Number(time, type: t =>
                    {
                        if (TimeSpan.TryParse(t, CultureInfo.InvariantCulture, out TimeSpan value)) Pick(time, TimePicker.TimeProperty, value);
                        else Console.WriteLine("type a time: hh:mm");
                    })
                        + "time " + time.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture));
                    break;
                case CheckBox box:
                    lines.Add(Number(box, tap: _ => Set(box, CheckBox.IsCheckedProperty, !box.IsChecked)) + (box.IsChecked ? "[x]" : "[ ]"));
                    break;
                case ProgressBar progress:
                    lines.Add("progress " + Math.Round(progress.Progress * 100) + "%");
                    break;
                case ListView list:
                    List<Cell> cells = list.TemplatedItems.ToList();
                    for (int i = 0; i < cells.Count; i++)
                    {
                        int row = i;
                        lines.Add(Number(list, tap: _ => list.NotifyRowTapped(row, cells[row])) + "- " + CellText(cells[row]));
                    }
                    break;
                default:
                    List<string> inner = ((IElementController)element).LogicalChildren.SelectMany(Lines).ToList();
                    if (element is StackLayout stack && stack.Orientation == StackOrientation.Horizontal && inner.Count > 1) inner = new List<string> { string.Join("  ", inner) };
                    lines.AddRange(inner);
                    break;
            }
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                string number = Number(view, tap: _ =>
                {
                    foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) tap.SendTapped(view);
                });
                if (lines.Count == 0) lines.Add(number + "(" + (view.StyleId ?? view.GetType().Name) + " " + view.Width + "x" + view.Height + ")");
                else lines[0] = number + lines[0];
            }
            return lines;
        }

        private static string CellText(Cell cell)
        {
            return cell switch
            {
                TextCell textCell => textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " - " + textCell.Detail),
                ViewCell viewCell => string.Join("  ", Lines(viewCell.View)),
                _ => cell.BindingContext?.ToString()
            };
        }

        private static string Number(VisualElement element, Action<string> tap = null, Action<string> type = null, Action<string> pick = null)
        {
            int number = Controls.Count + 1;
            Controls[number] = new Control { Element = element, Tap = tap, Type = type, Pick = pick };
            return "[" + number + "] ";
        }

        /// <summary>Typing: the field takes the focus (from the one before) and gets the text; it keeps the focus.</summary>
        private static void Type(VisualElement element, BindableProperty property, string text)
        {
            Focus(element);
            Set(element, property, text);
        }

        /// <summary>A picker's dialog: focused while open, the choice set, unfocused when it closes.</summary>
        private static void Pick(VisualElement element, BindableProperty property, object value)
        {
            Focus(element);
            Set(element, property, value);
            Focus(null);
        }

        private static void Focus(VisualElement element)
        {
            if (focused == element) return;
            if (focused != null) ((IElementController)focused).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            focused = element;
            if (element != null) ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
        }

        private static void Set(VisualElement element, BindableProperty property, object value)
        {
            ((IElementController)element).SetValueFromRenderer(property, value);
        }
    }
}
