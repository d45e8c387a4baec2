using Microsoft.Win32;
using System.Net.NetworkInformation;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class SessionCodeScrambleUtil
    {
        /// <summary>
        /// 32 symbols, one per 5-bit value (0 to 31). Encode and Decode must see the same rotated
        /// copy of this table.
        /// </summary>
        static char[] lookupMap32 = { '9','z','e','k','5','a','8','h','b','3','c','s','f','i',
	'p','j','x','d','m','4','n','7','w','r','2','g','t','y','1','v',
	'u','6' };
        /// <summary>
        /// Rotates the table left by today's day of month. For day 3, the result starts
        /// 'k','5','a'. Codes only decode correctly on the same calendar day they were made.
        /// </summary>
        private static char[] LookupMap
        {
            get
            {
                char[] retMap = new char[lookupMap32.Length];
                int part = System.DateTime.Now.Day;
                for (int i = 0; i < lookupMap32.Length; i++)
                {
                    if (i < lookupMap32.Length - part)
                    {
                        retMap[i] = lookupMap32[i + part];
                    }
                    else
                    {
                        retMap[i] = lookupMap32[i - (lookupMap32.Length - part)];
                    }
                }
                return retMap;
            }
        }
        private static bool DO_NOT_SHIFT_VALUES = false;
        private static int BITS_PER_BYTE = 8;
        private static int BLOCK_SIZE_IN_BITS = 5;

        // Calculate lookup map index for individual character

        private static int GetLookupMapIndex(char[] lookupMap, char c)
        {
            for (int i = 0; i < lookupMap.Length; i++)
            {
                if (lookupMap[i] == c)
                {
                    return i;
                }
            }
            // Unknown characters map to index 0 rather than failing, so bad input decodes to wrong
            // bytes silently.
            return 0;
        }

        // Convert array of bytes to an array of single bits (in int)

        private static int[] ConvertByteArrayToBitArray(byte[] value, int additionalBitCount, int additionalValue)
        {
            int bitArrayLength = BITS_PER_BYTE * value.Length;

            int[] bitArray = new int[bitArrayLength + additionalBitCount];

            int bitArrayIndex = 0;
            for (int i = 0; i < value.Length; i++)
            {
                int aValue = value[i] & 0xFF;

                for (int j = (1 << (BITS_PER_BYTE - 1)); j > 0; j >>= 1)
                {
                    bitArray[bitArrayIndex++] = (aValue & j) == 0 ? 0 : 1;
                }
            }

            // Appends additionalBitCount bits of additionalValue, most significant first. With
            // additionalBitCount 0, the shift by -1 gives no loop iterations.
            for (int j = (1 << (additionalBitCount - 1)); j > 0; j >>= 1)
            {
                bitArray[bitArrayIndex++] = (additionalValue & j) == 0 ? 0 : 1;
            }

            return bitArray;
        }

        // Convert array of single bits (in int) to array of bytes

        private static byte[] ConvertBitArrayToByteArray(int[] value)
        {
            byte[] byteArray = new byte[(value.Length + BITS_PER_BYTE - 1) / BITS_PER_BYTE];

            int bitPos = 0;
            int bytePos = 0;
            int temp = 0;
            for (int i = 0; i < value.Length; i++)
            {
                temp = (temp << 1) | (value[i] & 0x01);
                if (++bitPos == BITS_PER_BYTE)
                {
                    byteArray[bytePos++] = (byte)temp;
                    temp = 0;
                    bitPos = 0;
                }
            }
            if (bitPos != 0)
            {
                byteArray[bytePos] = (byte)temp;
            }
            return byteArray;
        }

        // Calculate block value

        private static int GetBitBlockValue(int[] bitArray, int blockNo)
        {
            // Block n covers bits 5n to 5n+4. A short final block is not zero-padded, so its value
            // uses fewer bits.
            int bitArrayIndex = (blockNo * BLOCK_SIZE_IN_BITS);

            int result = 0;
            if (bitArrayIndex >= 0)
            {
                for (int i = 0; bitArrayIndex >= 0 && i < BLOCK_SIZE_IN_BITS && bitArrayIndex < bitArray.Length; i++)
                {
                    result <<= 1;
                    result |= bitArray[(bitArrayIndex++)];
                }
            }
            return result;
        }

        // Encode an array of bytes in to a string with 5-bit encoding

        public static string Encode(byte[] value)
        {
            char[] lookupMap = LookupMap;

            // Convert byte array to bit array + adding zero's at end
            int bitCount = value.Length * BITS_PER_BYTE;
            // Example: 4 bytes gives 32 bits, 7 blocks, 35 bits, so 3 padding bits.
            int blockCount = (bitCount + BLOCK_SIZE_IN_BITS - 1) / BLOCK_SIZE_IN_BITS; // Equivalent of Math.ceil()
            int additionalBitCount = blockCount * BLOCK_SIZE_IN_BITS - bitCount;
            // When bits divide evenly into blocks, such as 5 bytes giving 40 bits, a whole extra
            // block is added to carry the shift value.
            if (additionalBitCount == 0)
            {
                additionalBitCount = BLOCK_SIZE_IN_BITS;
                blockCount += (BLOCK_SIZE_IN_BITS + BITS_PER_BYTE - 1) / BITS_PER_BYTE; //  Add one dummy byte. Equivalent of Math.Ceil()
            }

            int rndValue;
            if (DO_NOT_SHIFT_VALUES)
            {
                rndValue = 0;
            }
            else
            {
                System.Random rnd = new System.Random();
                // The random shift fills the padding bits and is added to every other character,
                // so the same input gives different codes each time.
                rndValue = rnd.Next(1 << additionalBitCount); // Init with random value of additional bits. Next parameter is Max bit count for storing additional info
            }

            int[] bitArray = ConvertByteArrayToBitArray(value, additionalBitCount, rndValue);
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            blockCount--; // Last block should be added after loop
            for (int i = 0; i < blockCount; i++)
            {
                retVal.Append(lookupMap[(GetBitBlockValue(bitArray, i) + rndValue) % lookupMap.Length]); // Shifting calculated values by "rndValue" and wrap by lookupMap range
            }
            // The last block is not shifted, so Decode can read the shift from its raw index.
            retVal.Append(lookupMap[GetBitBlockValue(bitArray, blockCount)]); // Adding ignored block count and last character which contain rndValue and additionalBitCount info
            return retVal.ToString();
        }

        // Decode a string with 5-bit encoding

        public static byte[] Decode(string value)
        {
            char[] lookupMap = LookupMap;
            int charCount = value.Length;
            int bitCount = charCount * BLOCK_SIZE_IN_BITS;
            // Recovers the byte count from the character count. Example: 7 chars gives 35 bits, 4
            // bytes, and 3 padding bits.
            int byteCount = (bitCount - 1) / BITS_PER_BYTE;
            int[] bitArray = new int[byteCount * BITS_PER_BYTE];

            int additionalBitCount = bitCount - byteCount * BITS_PER_BYTE;
            int aIndex = GetLookupMapIndex(lookupMap, value[charCount - 1]);
            int additionalInfo = 0;
            // Takes the low additionalBitCount bits of the last character's index as the shift
            // value.
            for (int j = (1 << (additionalBitCount - 1)); j > 0; j >>= 1)
            {
                additionalInfo = (additionalInfo << 1) | ((aIndex & j) == 0 ? 0 : 1);
            }

            int bitArrayIndex = 0;
            charCount--; // Last char reserved for additionalInfo as well

            for (int i = 0; i < charCount; i++)
            {
                aIndex = GetLookupMapIndex(lookupMap, value[i]);
                aIndex = (aIndex - additionalInfo + lookupMap.Length) % lookupMap.Length; // Shifting calculated value by "additionalInfo" and wrap by lookupMap range

                for (int j = (1 << (BLOCK_SIZE_IN_BITS - 1)); j > 0; j >>= 1)
                {
                    bitArray[bitArrayIndex++] = (aIndex & j) == 0 ? 0 : 1;
                }
            }

            // With 5 padding bits, the last character carries only the shift and no data bits.
            if (additionalBitCount < BLOCK_SIZE_IN_BITS)
            {
                aIndex = GetLookupMapIndex(lookupMap, value[charCount]);
                for (int j = (1 << (BLOCK_SIZE_IN_BITS - 1)), k = 0; k < (BLOCK_SIZE_IN_BITS - additionalBitCount); k++)
                {
                    bitArray[bitArrayIndex++] = (aIndex & j) == 0 ? 0 : 1;
                    aIndex <<= 1;
                }

            }
            return ConvertBitArrayToByteArray(bitArray);
        }

        // For printing out IP Address

        public static string GetIPAddress(byte[] ipBytes)
        {
            System.Text.StringBuilder ipSB = new System.Text.StringBuilder();
            for (int i = 0; i < ipBytes.Length; i++)
            {
                if (i > 0)
                {
                    ipSB.Append('.');
                }
                // Masking with 0xff turns each byte into 0 to 255 before printing it as a decimal
                // octet.
                ipSB.Append(string.Format("{0:D}", System.Convert.ToInt32(0xff & ipBytes[i])));
            }
            return ipSB.ToString();
        }
    }
}
