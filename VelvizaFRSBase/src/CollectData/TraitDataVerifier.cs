using System;
using System.Text.RegularExpressions;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Base.CollectData 
{
    /// <summary>
    /// This class tests the information that the user enters to make sure that 
    /// it is the correct type and not too long.
    /// </summary>
    public static class TraitDataVerifier 
    {
        /// <summary>
        ///  Verifies that the user input is valid.
        ///  Useful for rules like making sure there are no decimals in an integer data field.
        /// </summary>
        /// <param name="trait">Trait the data is bound for.</param>
        /// <param name="traitData">Data the user is trying to enter.</param>
        public static bool IsDataValid(Trait trait, string traitData)
        {
            // Separators come from SystemData's culture. traitData must not be null.
            string decimalValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NumberDecimalSeparator;
            string negativeValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NegativeSign;
            if (trait.Type == Trait.TraitType.Integer)
            {
                if (traitData.Contains(decimalValue))
                {
                    return false;
                }
                // The negative sign is not counted toward the length.
                string stringForLengthCheck = traitData.Replace(negativeValue, string.Empty);
                
                if (stringForLengthCheck.Length > trait.Length)
                {
                    return false;
                }
                // Int32.Parse uses the thread's current culture.
                try
                {
                    // This could happen if the user inputs a very large (or small) number
                    GetIntegerData(traitData);
                }
                catch (FormatException) 
                {
                    // If the data doesn't fit into an integer - return false
                    return false;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            else if (trait.Type == Trait.TraitType.Float)
            {
                //This pattern removes any leading zeros but is smart enough not to get rid of the decimal or a zero after a decimal.
                string pattern = string.Format("^({0}0*|0*){1}", Regex.Escape(negativeValue), Regex.Escape(decimalValue));
                // Leading zeros are dropped only when the separator follows them directly.
                // "-00.50" counts as 2 digits, but "0012.5" counts as 5.
                string stringForLengthCheck = Regex.Replace(traitData, pattern, string.Empty, RegexOptions.Compiled);
                

                //Once there are no starting zeros, remove all occurrences of the decimal, and negative signs
                stringForLengthCheck = stringForLengthCheck.Replace(decimalValue, string.Empty);
                stringForLengthCheck = stringForLengthCheck.Replace(negativeValue, string.Empty);

                if (stringForLengthCheck.Length > trait.Length)
                {
                    return false;
                }
                try
                {                    
                    GetDoubleData(traitData);

                    if (traitData.Contains(decimalValue))
                    {
                        // This assumes a one-character separator. A longer one makes
                        // Convert.ToChar throw FormatException, and the method returns false.
                        string[] decVal = traitData.Split(Convert.ToChar(decimalValue));
                        string intString =  Regex.Replace(decVal[0], string.Format("^{0}?0*", Regex.Escape(negativeValue)), string.Empty);
                        // Sign and leading zeros are ignored. With Length 5 and Precision 2,
                        // "123.45" passes, "1234.5" fails on the integer part, and "12.345" fails
                        // on the fraction.
                        if (intString.Length > trait.Length - trait.Precision)
                        {
                            return false;
                        }
                        if (decVal.Length == 2 && decVal[1].Length > trait.Precision)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With no separator, every digit counts as an integer digit. With Length 5
                        // and Precision 2, "1234" fails.
                        string decString = Regex.Replace(traitData, string.Format("^{0}?0*", Regex.Escape(negativeValue)), string.Empty);
                        if (decString.Length > trait.Length - trait.Precision)
                        {
                            return false;
                        }
                    }
                }
                catch (FormatException)
                {
                    // If the data doesn't fit into a float - return false
                    return false;
                }
            }
            else if (trait.Type == Trait.TraitType.Character)
            {
                // Character traits are checked for length only.
                if (traitData.Length > trait.Length)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This function takes a trait and a string, and compares the two to
        /// see if the user has typed enough numbers into the trait to fill up
        /// the trait. If the trait is an int or a float, the decimal point and
        /// any preceeding zeros are left out of the calculation. It returns true
        /// if the trait holds enough characters to fill up the trait.
        /// </summary>
        /// <param name="trait">Trait the data is bound for.</param>
        /// <param name="traitData">Data the user is trying to enter.</param>
        public static bool IsFullLength(Trait trait, string traitData)
        {
            // With Length 4, "-0.123" reduces to "123" and is not full, while "12.34" reduces to
            // "1234" and is full.
            if (trait.Type == Trait.TraitType.Float || trait.Type == Trait.TraitType.Integer)
            {
                string decimalValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NumberDecimalSeparator;
                string negativeValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NegativeSign;
                //This pattern removes any leading zeros but is smart enough not to get rid of the decimal or a zero after a decimal.
                string pattern = string.Format("^({0}0*|0*){1}", Regex.Escape(negativeValue), Regex.Escape(decimalValue));
                traitData = Regex.Replace(traitData, pattern, string.Empty, RegexOptions.Compiled);
                
                //Once there are no starting zeros, remove all occurrences of the decimal, and negative signs
                traitData = traitData.Replace(decimalValue, string.Empty);
                traitData = traitData.Replace(negativeValue, string.Empty);
                
                return traitData.Length == trait.Length;
            }
            else
            {
                // Non-numeric traits compare the raw length, including any sign or separator
                // characters.
                return traitData.Length == trait.Length;
            }
        }

        /// <summary>
        /// This function checks a trait and the trait data to see if
        /// a decimal point must be prepended to the number before it 
        /// is put into the trait. This doesn't need to be done when
        /// the user is typing directly into the trait, only after the
        /// user has left the trait. 
        /// </summary>
        /// <param name="trait">Trait the data is bound for.</param>
        /// <param name="traitData">Data the user is trying to enter.</param>
        public static bool TraitNeedsDecimal(Trait trait, string traitData)
        {
            string decimalValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NumberDecimalSeparator;
            string negativeValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NegativeSign;
            if (trait.Type == Trait.TraitType.Float)
            {
                // Returns true once the integer digits, ignoring sign and leading zeros, reach
                // Length minus Precision. With Length 5 and Precision 2, "123" gives true and "12"
                // gives false.
                if (!traitData.Contains(decimalValue))
                {
                    string decString = Regex.Replace(traitData, string.Format("^{0}?0*", Regex.Escape(negativeValue)), string.Empty);
                    if (decString.Length >= trait.Length - trait.Precision)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This function actually adds the decimal to the string.
        /// </summary>
        /// <param name="trait">Trait the data is bound for.</param>
        /// <param name="traitData">Data the user is trying to enter.</param>
        public static string AddDecimalToString(Trait trait, string traitData)
        {
            string decimalValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NumberDecimalSeparator;
            string negativeValue = SystemData.Instance.CurrentLanguageCulture.NumberFormat.NegativeSign;
            if (traitData.Contains(decimalValue))
            {
                return traitData;
            }

            // The pattern matches an optional sign, zeros, then exactly Length minus Precision
            // digits from 0 to 9. The doubled braces produce a literal {n}. With n=3, "12345"
            // becomes "123.45".
            string pattern = string.Format("^{0}?0*[0-9]{{{1}}}", Regex.Escape(negativeValue), trait.Length - trait.Precision);
            Match myMatch = Regex.Match(traitData, pattern);
            // When nothing matches, Value is empty and the separator is inserted at index 0.
            int decimalPosition = myMatch.Value.Length;
            return traitData.Insert(decimalPosition, decimalValue);
        }

        public static int GetIntegerData(string traitData)
        {           
            return Int32.Parse(traitData);
        }

        public static double GetDoubleData(string traitData)
        {
            // Double.Parse uses the thread's current culture, not CurrentLanguageCulture.
            return Double.Parse(traitData);
        }

        /// <summary>
        /// This function converts the date into a SqlDateTime data
        /// type. It removes all of the special formatting characters
        /// and inserts it into a date template of format mmddyyyy
        /// </summary>
        /// <param name="traitData">Data the user is trying to enter.</param>
        /// <param name="dateFormat">Date format of the data.</param>
        public static DateTime GetDateTimeData(string traitData, string dateFormat)
        {
            // Empty input gives the current date and time, not an error.
            if (string.IsNullOrEmpty(traitData) || string.IsNullOrEmpty(dateFormat))
            {
                return DateTime.Now;
            }
            else
            {
                //Get rid of all the '/' chars.
                string[] splitDateTime = traitData.Split('/');
                
                int month, day;
                int year = 0;
                
                // Only the exact string "MM/dd/yyyy" reads month first. Every other format is read
                // day first.
                if (dateFormat == "MM/dd/yyyy")
                {
                    month = Int32.Parse(splitDateTime[0]);
                    day = Int32.Parse(splitDateTime[1]);
                    year = Int32.Parse(splitDateTime[2]);
                }
                else
                {
                    day = Int32.Parse(splitDateTime[0]);
                    month = Int32.Parse(splitDateTime[1]);
                    year = Int32.Parse(splitDateTime[2]);
                }
                
                // Fewer than three parts throws IndexOutOfRangeException. An impossible date
                // throws ArgumentOutOfRangeException.
                DateTime date = new DateTime( year, month, day );
                return date;
            }
        }

        /// <summary>
        /// This function returns whether the character typed directly into a trait
        /// is supposed to be there. It is useful for preventing improper input that
        /// would be refused by the data and would result in a messagebox anyway. Only
        /// use this for text-oriented traits.
        /// </summary>
        /// <param name="input">Input character typed into a trait.</param>
        /// <param name="trait">Trait the input is bound for.</param>
        public static bool IsInputValidForTrait(char input, Trait trait)
        {
            // For numeric traits, Char.IsDigit also accepts non-ASCII Unicode decimal digits. The
            // sign and separator must each be one character, or Convert.ToChar throws.
            if (trait.Type == Trait.TraitType.Integer || trait.Type == Trait.TraitType.Float)
            {
                char decimalValue = Convert.ToChar(SystemData.Instance.CurrentLanguageCulture.NumberFormat.NumberDecimalSeparator);
                char negativeValue = Convert.ToChar(SystemData.Instance.CurrentLanguageCulture.NumberFormat.NegativeSign);

                return (Char.IsDigit(input) || input == decimalValue || input == negativeValue);
            }
            
            // Every character is allowed for non-numeric traits.
            return true;
        }
    }
}
