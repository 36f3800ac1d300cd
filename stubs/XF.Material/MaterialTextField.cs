// Stands in for XF.Material's MaterialTextField (XF.Material.Forms.UI): an Entry with an error line
// below it. Text is two-way bindable and kept equal to the Entry's text both ways; the Entry's focus and
// completion become the field's own Focused, Unfocused and Completed.
using System;
using Xamarin.Forms;

namespace XF.Material.Forms.UI
{
    /// <summary>
    /// XF.Material's own enum has more input types, among them Password and Telephone; this stub
    /// has only these four.
    /// </summary>
    public enum MaterialTextFieldInputType
    {
        Default,
        Email,
        Numeric,
        /// <summary>The field is not typed into; its text is set by the app.</summary>
        CommandChoice
    }

    public class MaterialTextField : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MaterialTextField), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((MaterialTextField)b).OnTextChanged((string)o, (string)n));
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(MaterialTextField), null,
            propertyChanged: (b, o, n) => ((MaterialTextField)b).entry.Placeholder = (string)n);
        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(MaterialTextField), null,
            propertyChanged: (b, o, n) => ((MaterialTextField)b).ShowMessage());
        public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(nameof(HasError), typeof(bool), typeof(MaterialTextField), false,
            propertyChanged: (b, o, n) => ((MaterialTextField)b).ShowMessage());
        public static readonly BindableProperty InputTypeProperty = BindableProperty.Create(nameof(InputType), typeof(MaterialTextFieldInputType), typeof(MaterialTextField),
            MaterialTextFieldInputType.Default, propertyChanged: (b, o, n) => ((MaterialTextField)b).ApplyInputType());

        private readonly Entry entry = new Entry();
        private readonly Label message = new Label { FontSize = 12, IsVisible = false };

        public MaterialTextField()
        {
            entry.TextChanged += (s, e) => Text = e.NewTextValue;
            entry.Focused += (s, e) => SetValue(IsFocusedPropertyKey, true);
            entry.Unfocused += (s, e) => SetValue(IsFocusedPropertyKey, false);
            entry.Completed += (s, e) => Completed?.Invoke(this, e);
            Content = new StackLayout { Spacing = 0, Children = { entry, message } };
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler Completed;

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public string ErrorText { get => (string)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }
        public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }
        public MaterialTextFieldInputType InputType { get => (MaterialTextFieldInputType)GetValue(InputTypeProperty); set => SetValue(InputTypeProperty, value); }

        private void OnTextChanged(string oldText, string newText)
        {
            entry.Text = newText;
            TextChanged?.Invoke(this, new TextChangedEventArgs(oldText, newText));
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsEnabled)) entry.IsEnabled = IsEnabled;
        }

        /// <summary>The error text is shown while HasError is set.</summary>
        private void ShowMessage()
        {
            message.Text = HasError ? ErrorText : null;
            message.TextColor = HasError ? Material.Configuration.ColorConfiguration.Error : Color.Default;
            message.IsVisible = !string.IsNullOrEmpty(message.Text);
        }

        private void ApplyInputType()
        {
            MaterialTextFieldInputType type = InputType;
            entry.IsReadOnly = type == MaterialTextFieldInputType.CommandChoice;
            switch (type)
            {
                case MaterialTextFieldInputType.Email: entry.Keyboard = Keyboard.Email; break;
                case MaterialTextFieldInputType.Numeric: entry.Keyboard = Keyboard.Numeric; break;
                default: entry.Keyboard = Keyboard.Default; break;
            }
        }
    }
}
