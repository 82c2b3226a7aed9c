/*
 * Static text formatters for UI numbers. multiply2 doubles each number inside a price string.
 * intToSDKString writes an int digit by digit into a caller's StringBuilder, with optional comma
 * grouping. timeToSDKString and moneyToSDKString build on it for clock times and money. The
 * StringBuilder methods clear and refill the buffer they are given instead of returning a string,
 * and float2StringLimit2 truncates a float to two decimals.
 */
using UnityEngine;
using System.Globalization;
using System.Text;

namespace cargame
{
    public class StringUtils
    {
        /// <summary>
        /// Doubles every number found in the text and keeps all other characters, printing each
        /// result with two decimals. "$4.99 x2" becomes "$9.98 x4.00", and "$1,234.50" becomes
        /// "$2469.00", whatever the device's culture.
        /// </summary>
        public static string multiply2(string price)
        {
            if (price == null || price.Length == 0)
            {
                return string.Empty;
            }
            StringBuilder outBuffer = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char[] aBuffer = price.ToCharArray();
            // True while characters are being collected into sb as part of a number.
            bool digitalStart = false;
            for (int i = 0; i < aBuffer.Length; ++i)
            {
                char c = aBuffer[i];
                // A dot inside a number is its decimal point. Before any digit it is copied as
                // text, so ".5" becomes ".10.00".
                if (c == '.')
                {
                    if (digitalStart)
                    {
                        sb.Append(c);
                    }
                    else
                    {
                        outBuffer.Append(c);
                    }
                }
                else if (c == ',' && digitalStart && i + 1 < aBuffer.Length && "0123456789".IndexOf(aBuffer[i + 1]) != -1)
                {
                    // A comma between digits groups thousands, so it stays inside the number.
                    sb.Append(c);
                }
                else if ("0123456789".IndexOf(c) != -1)
                {
                    digitalStart = true;
                    sb.Append(c);
                }
                else
                {
                    if (digitalStart)
                    {
                        digitalStart = false;
                        // A number ends at the first other character. Invariant culture with
                        // AllowThousands reads "1,234.5" as 1234.5 on any device, while text such
                        // as "1.2.3" holds two dots and makes float.Parse throw.
                        float num = float.Parse(sb.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
                        num *= 2.0f;
                        // The result always has two decimals with a dot: 4.99 doubles to "9.98"
                        // and 3 to "6.00".
                        string numStr = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", num);
                        outBuffer.Append(numStr);
                        sb.Length = 0;
                    }
                    outBuffer.Append(c);
                }

            }
            // A number that runs to the end of the text is flushed here the same way.
            if (digitalStart)
            {
                digitalStart = false;
                float num = float.Parse(sb.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
                num *= 2.0f;
                string numStr = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", num);
                outBuffer.Append(numStr);
                sb.Length = 0;
            }
            return outBuffer.ToString();
        }

        public static void intToSDKString(int number, bool digitGrouping, StringBuilder deststring)
        {
            // The buffer is cleared first, so anything the caller had in it is lost.
            deststring.Length = 0;
            var kThousandSeparator = ",";
            bool isNegative = (number < 0);
            if (isNegative)
            {
                number = -number;
            }

            if (number == 0)
            {
                deststring.Append(0);
            }
            else
            {
                // Walks the powers of ten down from 10^9, the highest place an int reaches, taking
                // one digit per step.
                int divisor = 1000000000;
                int digit = -1;
                bool zeros = false;

                while (divisor > 0)
                {
                    digit = number / divisor;

                    // zeros turns true at the first nonzero digit, so leading zeros are skipped
                    // and every later zero is written.
                    if (digit != 0 || zeros)
                    {
                        // The sign is written once, just before the first digit.
                        if (isNegative && !zeros)
                        {
                            if (deststring.Length == 0)
                            {
                                deststring.Append('-');
                            }
                            else
                            {
                                deststring[0] = '-';
                            }
                        }
                        zeros = true;
                        deststring.Append((char)('0' + digit));

                        if (digitGrouping)
                        {
                            // A comma follows the billions, millions and thousands digits, but
                            // only after a digit has been written. So 1234567 gives "1,234,567"
                            // and 999 gets no comma.
                            if ((divisor == 1000000000) || (divisor == 1000000) ||
                                (divisor == 1000))
                            {
                                deststring.Append(kThousandSeparator);
                            }
                        }
                    }
                    number -= digit * divisor;

                    divisor /= 10;
                }
            }
        }

        public static void timeToSDKString(float secondF, int decimalPlaces, StringBuilder deststring)
        {
            // Seconds become whole milliseconds truncated toward zero, and the sign is kept
            // separately.
            int milliSecond = (int)(secondF * 1000.0f);
            bool isNegative = false;
            if (milliSecond < 0)
            {
                milliSecond = -milliSecond;
                isNegative = true;
            }

            int seconds = milliSecond / MILLISECONDS_IN_SECOND;
            int minutes = seconds / SECONDS_IN_MINUTE;
            int hours = minutes / MINUTES_IN_HOUR;
            milliSecond %= MILLISECONDS_IN_SECOND;
            seconds %= SECONDS_IN_MINUTE;
            minutes %= MINUTES_IN_HOUR;

            // Anything above 3 places is capped, since milliseconds carry only three digits.
            decimalPlaces = (decimalPlaces <= MAX_TIME_DECIMALS) ? decimalPlaces : MAX_TIME_DECIMALS;

            int divisor = 1000;
            for (int i = 0; i < decimalPlaces; i++)
            {
                divisor /= 10;
            }
            // Keeps the top decimalPlaces digits of the milliseconds. With 2 places the divisor is
            // 10, so 456 ms becomes 45.
            milliSecond /= divisor;

            // A scratch buffer reused for each field; intToSDKString clears it every time.
            StringBuilder str = new StringBuilder();
            deststring.Length = 0;

            if (isNegative)
            {
                deststring.Append('-');
            }
            // Hours appear only when nonzero, and each field is padded to two digits. For example,
            // 3725.5 s at 1 place gives "01:02:05.5".
            if (hours > 0)
            {
                intToSDKString(hours, false, str);
                if (str.Length == 1)
                {
                    deststring.Append('0');
                }
                deststring.Append(str);
                deststring.Append(':');
            }

            intToSDKString(minutes, false, str);
            if (str.Length == 1)
            {
                deststring.Append('0');
            }
            deststring.Append(str);
            deststring.Append(':');

            intToSDKString(seconds, false, str);
            if (str.Length == 1)
            {
                deststring.Append('0');
            }
            deststring.Append(str);

            if (decimalPlaces > 0)
            {
                intToSDKString(milliSecond, false, str);
                deststring.Append('.');
                int len = str.Length;
                // Restores leading zeros, so 45 ms at 3 places prints ".045".
                if (len < decimalPlaces)
                {
                    for (int i = 0; i + len < decimalPlaces; i++)
                    {
                        deststring.Append('0');
                    }
                }
                deststring.Append(str);
            }
        }

        public static void moneyToSDKString(int number, StringBuilder deststring)
        {
            // Formats with grouping, then for negatives removes the leading '-' by shifting every
            // character left by one.
            StringUtils.intToSDKString(number, true, deststring);
            bool isNegative = (number < 0);
            if (isNegative)
            {
                int strLen = deststring.Length;
                for (int i = 0; i < strLen - 1; i++)
                {
                    deststring[i] = deststring[i + 1];
                }
                deststring.Length = strLen - 1;
            }
            // The text is saved, the buffer cleared and '-' put back in front, so -1234 prints
            // "-1,234".
            string temp = deststring.ToString();
            deststring.Length = 0;
            if (isNegative)
            {
                if (deststring.Length == 0)
                {
                    deststring.Append('-');
                }
                else
                {
                    deststring[0] = '-';
                }
                deststring.Length = 1;
            }
            deststring.Append(temp);
        }
        public static void copyString(StringBuilder str, int v)
        {
            str.Append(v);
        }

        public static void copyString(StringBuilder str, string v)
        {
            str.Append(v);
        }

        public static string float2StringLimit2(float f)
        {
            string res = string.Empty;
            // For non-negative f this truncates at two decimals: 3.456 gives 345 hundredths and
            // "3.45", 2.5 gives "2.50", and 4.0625 gives "4.06".
            int temp = (int)(f * 100);
            int t1 = temp / 100;
            int t2 = temp % 100;
            if (t2 == 0)
            {
                res = t1 + ".00";
            }
            else if (t2 < 10)
            {
                res = t1 + ".0" + t2;
            }
            else
            {
                res = t1 + "." + t2;
            }
            return res;
        }

        /// <summary>
        /// Unit sizes used by timeToSDKString to split milliseconds into fields.
        /// </summary>
        private static int MILLISECONDS_IN_SECOND = 1000;
        private static int SECONDS_IN_MINUTE = 60;
        private static int MINUTES_IN_HOUR = 60;

        private static int MAX_TIME_DECIMALS = 3;
    }
}
