/*
 * Builds the app's resources in code: named colors, styles whose colors follow the system
 * light/dark theme, platform-specific Roboto font names and the Material color, font and style
 * configurations. ThemeSetter gives each themed style its setter by evaluating an
 * AppThemeBindingExtension as if XAML had applied it to that setter.
 */
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using XF.Material.Forms.Resources;
using XF.Material.Forms.Resources.Typography;
using XF.Material.Forms.UI;

namespace Selrotra
{
    public partial class App : Application
    {
        private void InitializeComponent()
        {
            var red = Color.FromHex("#FF0000");
            var green = Color.FromHex("#00FF00");
            var textColorDark = Color.FromHex("#FFFFFF");
            var textColorLight = Color.FromHex("#333333");
            var headlineTextDark = Color.FromHex("#FFFFFF");
            var headlineTextLight = Color.FromHex("#808080");
            var buttonTextDark = Color.FromHex("#000000");
            var buttonTextLight = Color.FromHex("#FFFFFF");
            var pickerTextColorDark = Color.FromHex("#404040");
            var pickerTextColorLight = Color.FromHex("#808080");
            var pickerTitleColorDark = Color.FromHex("#909090");
            var pickerTitleColorLight = Color.FromHex("#808080");
            var backgroundColorDark = Color.FromHex("#202020");
            var backgroundColorLight = Color.FromHex("#FFFFFF");
            var inputBGColorDark = Color.FromHex("#EEEEEE");
            var inputBGColorLight = Color.FromHex("#FFF8D0");
            var inputBG = Color.FromHex("#FF0000");
            var primary = Color.Orange;
            var navigationPrimary = Color.FromHex("#1A237E");

            var colors = new ResourceDictionary();
            colors.Add("Red", red);
            colors.Add("Green", green);
            colors.Add("TextColorDark", textColorDark);
            colors.Add("TextColorLight", textColorLight);
            colors.Add("HeadlineTextDark", headlineTextDark);
            colors.Add("HeadlineTextLight", headlineTextLight);
            colors.Add("ButtonTextDark", buttonTextDark);
            colors.Add("ButtonTextLight", buttonTextLight);
            colors.Add("PickerTextColorDark", pickerTextColorDark);
            colors.Add("PickerTextColorLight", pickerTextColorLight);
            colors.Add("PickerTitleColorDark", pickerTitleColorDark);
            colors.Add("PickerTitleColorLight", pickerTitleColorLight);
            colors.Add("BackgroundColorDark", backgroundColorDark);
            colors.Add("BackgroundColorLight", backgroundColorLight);
            colors.Add("InputBGColorDark", inputBGColorDark);
            colors.Add("InputBGColorLight", inputBGColorLight);
            colors.Add("InputBG", inputBG);
            colors.Add("Primary", primary);

            var pageStyle = new Style(typeof(ContentPage)) { ApplyToDerivedTypes = true };
            pageStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, backgroundColorLight, backgroundColorDark));
            colors.Add(pageStyle);

            var labelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            labelStyle.Setters.Add(ThemeSetter(Label.TextColorProperty, textColorLight, textColorDark));
            colors.Add(labelStyle);

            var labelInverted = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            labelInverted.Setters.Add(ThemeSetter(Label.TextColorProperty, textColorDark, textColorLight));
            colors.Add("LabelInverted", labelInverted);

            colors.Add("NavigationPrimary", navigationPrimary);

            var navigationStyle = new Style(typeof(NavigationPage));
            navigationStyle.Setters.Add(new Setter { Property = NavigationPage.BarBackgroundColorProperty, Value = navigationPrimary });
            navigationStyle.Setters.Add(ThemeSetter(NavigationPage.BarTextColorProperty, textColorLight, textColorDark));
            colors.Add(navigationStyle);

            var buttonStyle = new Style(typeof(Button));
            buttonStyle.Setters.Add(ThemeSetter(Button.TextColorProperty, textColorLight, textColorDark));
            var normal = new VisualState { Name = "Normal" };
            normal.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = primary });
            normal.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = buttonTextLight });
            var disabled = new VisualState { Name = "Disabled" };
            disabled.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#332196F3") });
            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(normal);
            commonStates.States.Add(disabled);
            var stateGroups = new VisualStateGroupList();
            stateGroups.Add(commonStates);
            buttonStyle.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = stateGroups });
            colors.Add("ButtonStyle", buttonStyle);

            var matBG = new Style(typeof(MaterialTextField));
            matBG.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, inputBGColorLight, inputBGColorDark));
            colors.Add("MatBG", matBG);

            var matCardStyle = new Style(typeof(MaterialCard));
            matCardStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundProperty, backgroundColorLight, backgroundColorDark));
            colors.Add("MatCardStyle", matCardStyle);

            var matCheckboxgroupStyle = new Style(typeof(MaterialCheckboxGroup));
            matCheckboxgroupStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, inputBGColorLight, inputBGColorDark));
            colors.Add("MatCheckboxgroupStyle", matCheckboxgroupStyle);

            var frameRegisterStyle = new Style(typeof(Frame));
            frameRegisterStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, backgroundColorLight, backgroundColorDark));
            colors.Add("FrameRegisterStyle", frameRegisterStyle);

            var stackBG = new Style(typeof(StackLayout));
            stackBG.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, inputBGColorLight, inputBGColorDark));
            colors.Add("StackBG", stackBG);

            var pickerStyle = new Style(typeof(Picker));
            pickerStyle.Setters.Add(ThemeSetter(VisualElement.BackgroundColorProperty, inputBGColorLight, inputBGColorDark));
            pickerStyle.Setters.Add(ThemeSetter(Picker.TextColorProperty, pickerTextColorLight, pickerTextColorDark));
            pickerStyle.Setters.Add(ThemeSetter(Picker.TitleColorProperty, pickerTitleColorLight, pickerTitleColorDark));
            colors.Add(pickerStyle);

            Resources.Add(colors);

            var robotoRegular = new OnPlatform<string>
            {
                Android = "Fonts/Roboto-Regular.ttf#Roboto-Regular",
                iOS = "Roboto-Regular"
            };
            Resources.Add("FontFamily.RobotoRegular", robotoRegular);

            var robotoMedium = new OnPlatform<string>
            {
                Android = "Fonts/Roboto-Medium.ttf#Roboto-Medium",
                iOS = "Roboto-Medium"
            };
            Resources.Add("FontFamily.RobotoMedium", robotoMedium);

            var fontConfiguration = new MaterialFontConfiguration
            {
                Body1 = robotoRegular,
                Body2 = robotoRegular,
                Button = robotoMedium,
                Caption = robotoRegular,
                H1 = robotoRegular,
                H2 = robotoRegular,
                H3 = robotoRegular,
                H4 = robotoRegular,
                H5 = robotoRegular,
                H6 = robotoMedium,
                Overline = robotoRegular,
                Subtitle1 = robotoRegular,
                Subtitle2 = robotoMedium
            };
            Resources.Add("Material.Font", fontConfiguration);

            var colorConfiguration = new MaterialColorConfiguration
            {
                Error = Color.FromHex("#F00000"),
                OnBackground = Color.FromHex("#000000"),
                OnError = Color.FromHex("#FFFFFF"),
                OnPrimary = Color.FromHex("#FF0000"),
                OnSecondary = Color.FromHex("#FAFAFA"),
                OnSurface = Color.FromHex("#000000"),
                Secondary = Color.FromHex("#0277BD"),
                SecondaryVariant = Color.FromHex("#58A5F0"),
                Primary = Color.FromHex("#FDD835"),
                PrimaryVariant = Color.FromHex("#FFFF6B"),
                Surface = Color.FromHex("#FFFFFB")
            };
            colorConfiguration.SetAppThemeColor(MaterialColorConfiguration.BackgroundProperty, green, red);
            Resources.Add("Material.Color", colorConfiguration);

            var materialConfiguration = new MaterialConfiguration
            {
                ColorConfiguration = colorConfiguration,
                FontConfiguration = fontConfiguration
            };
            Resources.Add("Material.Style", materialConfiguration);
        }

        private static Setter ThemeSetter(BindableProperty property, object light, object dark)
        {
            var setter = new Setter { Property = property };
            var extension = new AppThemeBindingExtension { Light = light, Dark = dark };
            var services = new XamlServiceProvider();
            // ProvideValue needs a target provider that names this setter and its Value property
            // as the object and property being set.
            services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { setter }, typeof(Setter).GetRuntimeProperty(nameof(Setter.Value)), new NameScope()));
            setter.Value = ((IMarkupExtension<BindingBase>)extension).ProvideValue(services);
            return setter;
        }
    }
}
