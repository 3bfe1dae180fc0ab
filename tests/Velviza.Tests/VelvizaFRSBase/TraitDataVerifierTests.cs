/*
 * Checks TraitDataVerifier's input rules. For each trait type, one value within the length and
 * precision must be accepted and one outside them refused. Dates must be parsed by their format
 * string, and a float typed as bare digits must get its decimal point added.
 */
using System;
using Velviza.FRS.Base.CollectData;
using Velviza.Frs.Database.Data;
using Xunit;

namespace Velviza.Tests.Base
{
    [Collection("Database")]
    public class TraitDataVerifierTests
    {
        [Theory]
        [InlineData("Integer", 3, 0, "-123", "12.5")]
        [InlineData("Integer", 3, 0, "999", "1000")]
        [InlineData("Integer", 10, 0, "2147483647", "2147483648")]
        [InlineData("Float", 5, 2, "-123.45", "1234.5")]
        [InlineData("Float", 5, 2, "0012.5", "12.345")]
        [InlineData("Float", 5, 2, "123", "1234")]
        [InlineData("Character", 4, 0, "ab c", "abcde")]
        public void EachTraitTypeTakesAGoodValueAndRefusesABadOne(string type, int length, int precision, string good, string bad)
        {
            Machine.Fresh();
            var trait = new Trait {Name = "T", Type = (Trait.TraitType)Enum.Parse(typeof(Trait.TraitType), type), Length = length, Precision = precision};
            Assert.True(TraitDataVerifier.IsDataValid(trait, good));
            Assert.False(TraitDataVerifier.IsDataValid(trait, bad));
        }

        [Fact]
        public void DatesAreReadInTheirFormatAndBadDatesRefused()
        {
            // The same text gives March 4 or April 3 depending on whether the format puts the
            // month or the day first.
            Assert.Equal(new DateTime(2020, 3, 4), TraitDataVerifier.GetDateTimeData("03/04/2020", "MM/dd/yyyy"));
            Assert.Equal(new DateTime(2020, 4, 3), TraitDataVerifier.GetDateTimeData("03/04/2020", "dd/MM/yyyy"));
            // February 31 does not exist, and the verifier throws ArgumentOutOfRangeException
            // rather than returning a value.
            Assert.Throws<ArgumentOutOfRangeException>(() => TraitDataVerifier.GetDateTimeData("31/02/2020", "dd/MM/yyyy"));
        }

        [Fact]
        public void AFloatTypedToItsIntegerDigitsGetsItsDecimalPoint()
        {
            Machine.Fresh();
            var trait = new Trait {Name = "T", Type = Trait.TraitType.Float, Length = 5, Precision = 2};
            // With length 5 and precision 2, "123" fills all three integer digits, so a decimal
            // point is needed next; "12" does not fill them yet.
            Assert.True(TraitDataVerifier.TraitNeedsDecimal(trait, "123"));
            Assert.False(TraitDataVerifier.TraitNeedsDecimal(trait, "12"));
            // The point goes after length minus precision digits: "12345" becomes "123.45". The
            // zero in "10345" is kept in place.
            Assert.Equal("123.45", TraitDataVerifier.AddDecimalToString(trait, "12345"));
            Assert.Equal("103.45", TraitDataVerifier.AddDecimalToString(trait, "10345"));
        }
    }
}
