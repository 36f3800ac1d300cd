// Stands in for XF.Material's controls (XF.Material.Forms.UI): MaterialCard, MaterialButton,
// MaterialNavigationPage's attached properties and the selection groups, built from plain Forms views.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace XF.Material.Forms.UI
{
    /// <summary>
    /// Gives Material-named controls built from plain Forms views: a card with an Elevation value,
    /// a Button subclass, attached app bar settings for pages, and two selection groups. Each group
    /// turns Choices into CheckBox rows. A box change reaches OnToggled unless ShowSelection is
    /// setting the boxes from the bound selection, which the updating flag marks. The checkbox
    /// group publishes the indices of all checked boxes. The radio group keeps one index and
    /// restores the boxes when a toggle would clear or repeat it.
    /// </summary>
    public class MaterialCard : Frame
    {
        public static readonly BindableProperty ElevationProperty = BindableProperty.Create(nameof(Elevation), typeof(int), typeof(MaterialCard), 1);

        public int Elevation { get => (int)GetValue(ElevationProperty); set => SetValue(ElevationProperty, value); }
    }

    /// <summary>
    /// The empty body makes this a plain Forms Button, without XF.Material's own button styling.
    /// </summary>
    public class MaterialButton : Button
    {
    }

    /// <summary>App bar settings a page gives the Material navigation page that shows it.</summary>
    public class MaterialNavigationPage : NavigationPage
    {
        public static readonly BindableProperty AppBarColorProperty = BindableProperty.CreateAttached("AppBarColor", typeof(Color), typeof(MaterialNavigationPage), Color.Default);
        public static readonly BindableProperty StatusBarColorProperty = BindableProperty.CreateAttached("StatusBarColor", typeof(Color), typeof(MaterialNavigationPage), Color.Default);
        public static readonly BindableProperty AppBarTitleTextFontFamilyProperty = BindableProperty.CreateAttached("AppBarTitleTextFontFamily", typeof(string), typeof(MaterialNavigationPage), null);
        public static readonly BindableProperty AppBarTitleTextFontSizeProperty = BindableProperty.CreateAttached("AppBarTitleTextFontSize", typeof(double), typeof(MaterialNavigationPage), 20.0);
        public static readonly BindableProperty AppBarTitleTextAlignmentProperty = BindableProperty.CreateAttached("AppBarTitleTextAlignment", typeof(TextAlignment), typeof(MaterialNavigationPage), TextAlignment.Start);

        public static Color GetAppBarColor(BindableObject page) => (Color)page.GetValue(AppBarColorProperty);
        public static void SetAppBarColor(BindableObject page, Color value) => page.SetValue(AppBarColorProperty, value);
        public static Color GetStatusBarColor(BindableObject page) => (Color)page.GetValue(StatusBarColorProperty);
        public static void SetStatusBarColor(BindableObject page, Color value) => page.SetValue(StatusBarColorProperty, value);
        public static string GetAppBarTitleTextFontFamily(BindableObject page) => (string)page.GetValue(AppBarTitleTextFontFamilyProperty);
        public static void SetAppBarTitleTextFontFamily(BindableObject page, string value) => page.SetValue(AppBarTitleTextFontFamilyProperty, value);
        public static double GetAppBarTitleTextFontSize(BindableObject page) => (double)page.GetValue(AppBarTitleTextFontSizeProperty);
        public static void SetAppBarTitleTextFontSize(BindableObject page, double value) => page.SetValue(AppBarTitleTextFontSizeProperty, value);
        public static TextAlignment GetAppBarTitleTextAlignment(BindableObject page) => (TextAlignment)page.GetValue(AppBarTitleTextAlignmentProperty);
        public static void SetAppBarTitleTextAlignment(BindableObject page, TextAlignment value) => page.SetValue(AppBarTitleTextAlignmentProperty, value);
    }

    public class SelectedIndicesChangedEventArgs : EventArgs
    {
        public SelectedIndicesChangedEventArgs(IList<int> indices)
        {
            Indices = indices;
        }

        public IList<int> Indices { get; }
    }

    public class SelectedIndexChangedEventArgs : EventArgs
    {
        public SelectedIndexChangedEventArgs(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    /// <summary>
    /// One row per choice: a CheckBox and its Label (tapping the label toggles the box). The rows are
    /// rebuilt when Choices changes; the subclasses decide what a toggle does to the selection.
    /// </summary>
    public abstract class MaterialSelectionGroup : ContentView
    {
        public static readonly BindableProperty ChoicesProperty = BindableProperty.Create(nameof(Choices), typeof(IList<string>), typeof(MaterialSelectionGroup), null,
            propertyChanged: (b, o, n) => ((MaterialSelectionGroup)b).BuildRows());

        private readonly StackLayout rows = new StackLayout { Spacing = 0 };
        private bool updating;

        protected MaterialSelectionGroup()
        {
            Content = rows;
        }

        public IList<string> Choices { get => (IList<string>)GetValue(ChoicesProperty); set => SetValue(ChoicesProperty, value); }

        protected List<CheckBox> Boxes { get; } = new List<CheckBox>();

        private void BuildRows()
        {
            rows.Children.Clear();
            Boxes.Clear();
            foreach (string choice in Choices ?? new List<string>())
            {
                var box = new CheckBox { VerticalOptions = LayoutOptions.Center };
                var label = new Label { Text = choice, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => box.IsChecked = !box.IsChecked;
                label.GestureRecognizers.Add(tap);
                box.CheckedChanged += (s, e) =>
                {
                    if (!updating) OnToggled(Boxes.IndexOf(box), e.Value);
                };
                Boxes.Add(box);
                rows.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { box, label } });
            }
            ShowSelection();
        }

        /// <summary>Sets the boxes from the selection without treating it as the user's change.</summary>
        protected void ShowSelection()
        {
            updating = true;
            for (int i = 0; i < Boxes.Count; i++) Boxes[i].IsChecked = IsSelected(i);
            updating = false;
        }

        protected abstract bool IsSelected(int index);

        protected abstract void OnToggled(int index, bool isChecked);
    }

    public class MaterialCheckboxGroup : MaterialSelectionGroup
    {
        public static readonly BindableProperty SelectedIndicesProperty = BindableProperty.Create(nameof(SelectedIndices), typeof(IList<int>), typeof(MaterialCheckboxGroup),
            new List<int>(), BindingMode.TwoWay, propertyChanged: (b, o, n) => ((MaterialCheckboxGroup)b).ShowSelection());

        public IList<int> SelectedIndices { get => (IList<int>)GetValue(SelectedIndicesProperty); set => SetValue(SelectedIndicesProperty, value); }

        public event EventHandler<SelectedIndicesChangedEventArgs> SelectedIndicesChanged;

        protected override bool IsSelected(int index) => SelectedIndices != null && SelectedIndices.Contains(index);

        protected override void OnToggled(int index, bool isChecked)
        {
            var indices = Enumerable.Range(0, Boxes.Count).Where(i => Boxes[i].IsChecked).ToList();
            SelectedIndices = indices;
            SelectedIndicesChanged?.Invoke(this, new SelectedIndicesChangedEventArgs(indices));
        }
    }

    /// <summary>
    /// The choices show as check boxes in this stub, where XF.Material's group shows radio buttons.
    /// </summary>
    public class MaterialRadioButtonGroup : MaterialSelectionGroup
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(MaterialRadioButtonGroup),
            -1, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((MaterialRadioButtonGroup)b).ShowSelection());

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

        public event EventHandler<SelectedIndexChangedEventArgs> SelectedIndexChanged;

        protected override bool IsSelected(int index) => index == SelectedIndex;

        /// <summary>Checking a box selects its choice; a selected choice cannot be unchecked, only replaced.</summary>
        protected override void OnToggled(int index, bool isChecked)
        {
            if (isChecked && index != SelectedIndex)
            {
                SelectedIndex = index;
                SelectedIndexChanged?.Invoke(this, new SelectedIndexChangedEventArgs(index));
            }
            else
            {
                ShowSelection();
            }
        }
    }
}
