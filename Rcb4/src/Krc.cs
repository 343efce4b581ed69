/*
 * Defines two enums of key codes and nothing else, so the empty constructor has no state to set
 * up.
 */
namespace Rcb4
{
    public class Krc
    {
        public Krc()
        {
        }

        /// <summary>
        /// Single bits stand for one key and other members are sums of them: UpperLeft 9 is Up 1
        /// plus Left 8, A 80 is Circle 64 plus Triangle 16, and D 288 is Square 256 plus Cross 32.
        /// </summary>
        public enum ExtKeyCodes
        {   
            Neutral     = 0,
            Shift1      = 512,
            Shift2      = 1024,
            Shift3      = 2048,
            Shift4      = 4096,
            Up          = 1,
            Down        = 2,
            Right       = 4,
            Left        = 8,
            UpperLeft   = 9,
            LowerLeft   = 10,
            LowerRight  = 6,
            UpperRight  = 5,
            Triangle    = 16,
            Cross       = 32,
            Circle      = 64,
            Square      = 256,
            A           = 80,
            B           = 96,
            D           = 288,
            C           = 272
        }

        public enum KeyCodes
        {
            /// <summary>
            /// Each member equals 61440 plus the ExtKeyCodes member of the same name; for example
            /// Up is 61440 + 1 = 61441 and Shift4 is 61440 + 4096 = 65536.
            /// </summary>
            Neutral     = 61440,
            Shift1      = 61952,
            Shift2      = 62464,
            Shift3      = 63488,
            Shift4      = 65536,
            Up          = 61441,
            Down        = 61442,
            Right       = 61444,
            Left        = 61448,
            UpperLeft   = 61449,
            LowerLeft   = 61450,
            LowerRight  = 61446,
            UpperRight  = 61445,
            Triangle    = 61456,
            Cross       = 61472,
            Circle      = 61504,
            Square      = 61696,
            A           = 61520,
            B           = 61536,
            D           = 61728,
            C           = 61712
        }
    }
}
