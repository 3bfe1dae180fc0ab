/*
 * Checks product activation on the device the tests run on. The two registration codes keep a
 * fixed form and repeat on a second call. They differ between products past their prefix. An
 * activation code that does not fit this device is refused.
 */
using Velviza.Activation;
using Xunit;

namespace Velviza.Tests.Activation
{
    public class ProductActivationTests
    {
        [Fact]
        public void RegistrationCodesComeFromThisDeviceAndProduct()
        {
            string mobile = ProductActivation.GetRegistrationCodeForFrsMobile();
            string fieldLayout = ProductActivation.GetRegistrationCode();
            Assert.Matches("^FMB0-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}$", mobile);
            Assert.Matches("^FLB0-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}$", fieldLayout);
            Assert.Equal(mobile, ProductActivation.GetRegistrationCodeForFrsMobile());
            Assert.Equal(fieldLayout, ProductActivation.GetRegistrationCode());
            // Substring(5) drops the four-letter prefix and its dash, so the twelve hex digits
            // themselves must differ between the two products.
            Assert.NotEqual(mobile.Substring(5), fieldLayout.Substring(5));
        }

        [Fact]
        public void WrongActivationCodeForThisDeviceIsRefused()
        {
            // No registration code given: the device's own is read.
            Assert.False(ProductActivation.IsFrsMobileActivated(string.Empty, "1234-5678-9ABC-DEF0"));
        }
    }
}
