/*
 * Checks three rules of the register screen: clearing the form, choosing the report language from
 * the stored code, and validating the optional e-mail. The language test changes the static
 * BravebexProperty.RegisterLang, which other tests share, so it puts the old value back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using Selrotra.Universal;
using Selrotra.ViewModels;
using Selrotra.Views;
using Xunit;

namespace Selrotra.Mobile.Tests
{
    /// <summary>The view models' and the register page's own rules.</summary>
    [Collection("app")]
    public class RulesTests
    {
        public RulesTests(AppFixture app)
        {
        }

        [Fact]
        public void ClearingTheRegisterFormResetsEveryField()
        {
            var vm = new RegisterTestViewModel { TypeOfTest = 2, LicensePlate = "AB 123", CarMaker = "Audi", Km = "5", EMail = "x@y.de", SendButtonEnabled = false, TestStripID = "S1" };

            vm.clearViewModel();

            Assert.Equal(-1, vm.TypeOfTest);
            Assert.Equal(-1, vm.TransmissionType);
            // Joining the five strings checks them together, since any non-empty field makes the
            // result non-empty.
            Assert.Equal("", vm.LicensePlate + vm.CarMaker + vm.Km + vm.EMail + vm.TestStripID);
            // The form is built with SendButtonEnabled false, so true proves that clearing
            // re-enabled it.
            Assert.True(vm.SendButtonEnabled);
        }

        [Fact]
        public void ReportLanguageFollowsTheStoredChoice()
        {
            string before = BravebexProperty.RegisterLang;
            try
            {
                BravebexProperty.RegisterLang = "fr";
                // A new view model is built after each change, so Language reflects the stored
                // code at the moment it is constructed.
                Assert.Equal("fr", RegisterTestViewModel.LANG[new RegisterTestViewModel().Language]);

                BravebexProperty.RegisterLang = "xx";
                Assert.Equal(-1, new RegisterTestViewModel().Language);
            }
            finally
            {
                BravebexProperty.RegisterLang = before;
            }
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("  max.muster@example.de ", true)]
        [InlineData("max@example", false)]
        public void EmailIsOptionalButMustBeAnAddress(string email, bool valid)
        {
            Assert.Equal(valid, RegisterTestPage.EmailIsValid(email));
        }
    }
}
