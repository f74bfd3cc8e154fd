/*
 * Converts a colour into a 36-sample curve, held as a 36 by 1 column, and back again. SetRGB
 * multiplies the 36 by 3 table B12 by the colour's three channels, with exact white and exact
 * black short-circuited to constant curves. GetRGB multiplies the 3 by 36 table T by the curve and
 * clamps each channel to [0, 1]. Curve is public and each setter replaces it wholesale, so callers
 * such as the colour mixers can overwrite it with transformed columns between SetRGB and GetRGB.
 */
using UnityEngine;

namespace BelreTix
{
    public class ReflectanceCurve
    {
        /// <summary>
        /// Null until one of the setters runs. GetRGB needs it set, with 36 rows to match the
        /// columns of T, or the matrix product throws.
        /// </summary>
        public double[,] Curve;
        /// <summary>
        /// SetBlack writes this value to every sample. Because it is above zero, a black curve
        /// stays slightly positive after the root in the mixers: with two inputs, 0.00001 raised to
        /// 1/2 is about 0.00316.
        /// </summary>
        protected double min = 0.00001d;
        /// <summary>
        /// Three rows by 36 columns. Row 0, 1 and 2 become the red, green and blue that GetRGB
        /// reads back.
        /// </summary>
        protected static readonly double[,] T = { { 5.48e-05, 0.000184722, 0.000935514, 0.003096265, 0.009507714, 0.017351596, 0.022073595, 0.016353161, 0.002002407, -0.016177731, -0.033929391, -0.046158952, -0.06381706, -0.083911194, -0.091832385, -0.08258148, -0.052950086, -0.012727224, 0.037413037, 0.091701812, 0.147964686, 0.181542886, 0.210684154, 0.210058081, 0.181312094, 0.132064724, 0.093723787, 0.057159281, 0.033469657, 0.018235464, 0.009298756, 0.004023687, 0.002068643, 0.00109484, 0.000454231, 0.000255925 }
                                                , { -4.66e-05, -0.000157894, -0.000806935, -0.002707449, -0.008477628, -0.016058258, -0.02200529, -0.020027434, -0.011137726, 0.003784809, 0.022138944, 0.038965605, 0.063361718, 0.095981626, 0.126280277, 0.148575844, 0.149044804, 0.14239936, 0.122084916, 0.09544734, 0.067421931, 0.035691251, 0.01313278, -0.002384996, -0.009409573, -0.009888983, -0.008379513, -0.005606153, -0.003444663, -0.001921041, -0.000995333, -0.000435322, -0.000224537, -0.000118838, -4.93e-05, -2.78e-05 }
                                                , { 0.00032594, 0.001107914, 0.005677477, 0.01918448, 0.060978641, 0.121348231, 0.184875618, 0.208804428, 0.197318551, 0.147233899, 0.091819086, 0.046485543, 0.022982618, 0.00665036, -0.005816014, -0.012450334, -0.015524259, -0.016712927, -0.01570093, -0.013647887, -0.011317812, -0.008077223, -0.005863171, -0.003943485, -0.002490472, -0.001440876, -0.000852895, -0.000458929, -0.000248389, -0.000129773, -6.42e-05, -2.72e-05, -1.39e-05, -7.35e-06, -3.05e-06, -1.72e-06 } };

        /// <summary>
        /// 36 rows by 3 columns, so multiplying it by a 3 by 1 colour column yields one value per
        /// curve sample.
        /// </summary>
        protected static readonly double[,] B12 = { { 0.0933, -0.1729, 1.0796 },
                                            {0.0933, -0.1728, 1.0796},
                                            {0.0932, -0.1725, 1.0794},
                                            {0.0927, -0.1710, 1.0783},
                                            {0.0910, -0.1654, 1.0744},
                                            {0.0854, -0.1469, 1.0615},
                                            {0.0723, -0.1031, 1.0308},
                                            {0.0487, -0.0223, 0.9736},
                                            {0.0147,  0.0980, 0.8873},
                                            {-0.0264,  0.2513, 0.7751},
                                            {-0.0693,  0.4234, 0.6459},
                                            {-0.1080,  0.5983, 0.5097},
                                            {-0.1374,  0.7625, 0.3749},
                                            {-0.1517,  0.9032, 0.2486},
                                            {-0.1437,  1.0056, 0.1381},
                                            {-0.1080,  1.0581, 0.0499},
                                            {-0.0424,  1.0546, -0.0122},
                                            {0.0501,  0.9985, -0.0487},
                                            {0.1641,  0.8972, -0.0613},
                                            {0.2912,  0.7635, -0.0547},
                                            {0.4217,  0.6129, -0.0346},
                                            {0.5455,  0.4616, -0.0071},
                                            {0.6545,  0.3238,  0.0217},
                                            {0.7421,  0.2105,  0.0474},
                                            {0.8064,  0.1262,  0.0675},
                                            {0.8494,  0.0692,  0.0814},
                                            {0.8765,  0.0330,  0.0905},
                                            {0.8922,  0.0121,  0.0957},
                                            {0.9007,  0.0006,  0.0987},
                                            {0.9052, -0.0053,  0.1002},
                                            {0.9073, -0.0082,  0.1009},
                                            {0.9083, -0.0096,  0.1012},
                                            {0.9088, -0.0102,  0.1014},
                                            {0.9090, -0.0105,  0.1015},
                                            {0.9091, -0.0106,  0.1015},
                                            {0.9091, -0.0107,  0.1015},
                                        };



        /// <summary>
        /// Sets the curve values from an RGB color
        /// </summary>
        /// <param name="rgb">Color to convert</param>
        public double[,] SetRGB(Color rgb)
        {
            // The float channels become a 3 by 1 column so the matrix helpers can be used on it;
            // alpha is dropped.
            double[,] rgbArray = new double[3, 1] { { rgb.r }, { rgb.g }, { rgb.b } };

            // The comparison is exact: only a colour whose three channels are all exactly 1 takes
            // the white path, and only one with all exactly 0 takes the black path.
            if (Math.AllEqual(rgbArray, 1))
            {
                return SetWhite();
            }
            else if (Math.AllEqual(rgbArray, 0))
            {
                return this.SetBlack();
            }
            else
            {

                // Every other colour goes through the linear map. Its entries can fall outside [0,
                // 1]; the power and root helpers clamp them later.
                Curve = Math.MMult(B12, rgbArray); // where the magic happens
            }

            return Curve;
        }

        /// <summary>
        /// Returns the RGB color based on the visible region for the curve values.
        /// </summary>
        public Color GetRGB()
        {
            // A 3 by 36 matrix times a 36 by 1 column gives a 3 by 1 column of red, green and
            // blue.
            double[,] rgb = Math.MMult(T, Curve);

            // The returned Color gets the constructor's default alpha of 1.
            return new Color(Mathf.Clamp01((float)rgb[0, 0]), Mathf.Clamp01((float)rgb[1, 0]), Mathf.Clamp01((float)rgb[2, 0]));
        }

        protected void InitializeCurve()
        {
            Curve = new double[36, 1];

            for (int i = 0; i < Curve.GetLength(0); i++)
            {
                Curve[i, 0] = 0.5;
            }
        }

        /// <summary>
        /// Allocates a fresh array rather than reusing Curve, so an array an earlier setter
        /// returned is left untouched.
        /// </summary>
        public double[,] SetBlack()
        {
            this.Curve = new double[36, 1];
            for (int i = 0; i < this.Curve.GetLength(0); i++)
            {
                Curve[i, 0] = min;
            }

            return this.Curve;
        }

        /// <summary>
        /// The mixers start their product from this curve: multiplying by ones leaves each factor
        /// unchanged.
        /// </summary>
        public double[,] SetWhite()
        {
            Curve = new double[36, 1];
            for (int i = 0; i < Curve.GetLength(0); i++)
            {
                Curve[i, 0] = 1;
            }

            return Curve;
        }
    }
}
