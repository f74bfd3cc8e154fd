using UnityEngine;

namespace BelreTix
{
    /// <summary>
    /// Inspector-driven form of Utility.ColorMixer; result only changes when Mix runs.
    /// </summary>
    public class ColorMixer : MonoBehaviour
    {

        public Color[] inputs;
        public Color result;

        /// <summary>
        /// World level method of mixing all input colors
        /// </summary>
        public void Mix()
        {
            /// Mixing ratio = 1/n, Use the geometric mean: new curve[i] = old curve[i]^(1/n) for n mixing colors.
            /// Use the product: new curve = curve1 * curve2 for 2 mixing colors
            /// Use the product of the geometric means for n mixing colors
            /// Start with curve = w (white = (1,1,...,1)^T)
            /// Loop through vector list and matrix multiple them together.

            ReflectanceCurve[] temp = new ReflectanceCurve[inputs.Length];
            ReflectanceCurve result = new ReflectanceCurve();
            result.SetWhite();

            // Each curve is raised to 1/n and multiplied in, giving the per-sample geometric mean.
            // For example, 0.64 and 0.25 give 0.8 × 0.5 = 0.4. With no inputs, result comes from
            // the white curve.
            for (int i = 0; i < inputs.Length; i++)
            {
                temp[i] = new ReflectanceCurve();
                temp[i].SetRGB(inputs[i].linear);
                temp[i].Curve = Math.MPow(temp[i].Curve, 1d / inputs.Length);
                result.Curve = Math.VMult(result.Curve, temp[i].Curve);                
            }

            this.result = result.GetRGB();
        }
    }
}
