using Velviza.Activation;
using Xunit;

namespace Velviza.Tests.Activation
{
    public class ProductActivationTests
    {
        [Fact]
        public void WrongActivationCodeIsRefused()
        {
            const string registration = "FMB0-1234-ABCD-5678";
            Assert.False(ProductActivation.IsFrsMobileActivated(registration, "0000-0000-0000-0000"));
            Assert.False(ProductActivation.IsActivationCodeValid(registration.Replace("-", string.Empty), "0000000000000000"));
        }
    }
}
