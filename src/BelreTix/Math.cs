/*
 * Static double-array helpers for the colour mixing: a general matrix product, an element-wise
 * product of column vectors, scaling, and element-wise square root and power. Each helper
 * allocates and returns a new array and leaves its inputs unchanged. The root and power helpers
 * first clamp each element to [0, 1] through a float cast.
 */
using System;
using UnityEngine;

namespace BelreTix
{
    public static class Math
    {
        /// <summary>
        /// Matrix multiplication
        /// </summary>
        public static double[,] MMult(double[,] matrix1, double[,] matrix2) {
            // The first matrix's column count must equal the second's row count. For example, a 36
            // by 3 matrix times a 3 by 1 column gives a 36 by 1 result.
            if (matrix1.GetLength(1) != matrix2.GetLength(0)) {
                throw new ArgumentException(
                    "The amount of rows in the first matrix must equal the amount "
                    + "of columns in the second.");
            }

            double[,] result = new double[matrix1.GetLength(0), matrix2.GetLength(1)];

            for (int i = 0; i < result.GetLength(0); i++) {
                for (int j = 0; j < result.GetLength(1); j++) {
                    result[i, j] = 0;
                    for (int k = 0; k < matrix1.GetLength(1); k++) {
                        result[i, j] = result[i, j] + matrix1[i, k] * matrix2[k, j];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// vector multiplication
        /// </summary>
        public static double[,] VMult(double[,] vector1, double[,] vector2) {
            // Only the first-dimension lengths are compared and only column 0 of each input is
            // read, so the result is an n by 1 column of pairwise products.
            if (vector1.GetLength(0) != vector2.GetLength(0)) {
                throw new ArgumentException(
                    "The vectors must be of equal length.");
            }
            double[,] result = new double[vector1.GetLength(0), 1];
            for (int i = 0; i < result.GetLength(0); i++) {
                result[i, 0] = vector1[i, 0] * vector2[i, 0];
            }

            return result;
        }

        /// <summary>
        /// matrix times scalar
        /// </summary>
        public static double[,] SMult(double[,] matrix, double scalar) {
            double[,] result = new double[matrix.GetLength(0), matrix.GetLength(1)];

            for (int i = 0; i < result.GetLength(0); i++) {
                for (int j = 0; j < result.GetLength(1); j++) {
                    result[i, j] = matrix[i, j] * scalar;
                }
            }

            return result;
        }

        /// <summary>
        /// Matrix square root
        /// </summary>
        public static double[,] MSqrRoot(double[,] matrix) {
            double[,] result = new double[matrix.GetLength(0), matrix.GetLength(1)];

            for (int i = 0; i < result.GetLength(0); i++) {
                for (int j = 0; j < result.GetLength(1); j++) {
                    // Clamping keeps the root real: negative inputs become 0 before the square
                    // root.
                    result[i, j] = Mathf.Sqrt(Mathf.Clamp01((float)matrix[i, j]));
                }
            }

            return result;
        }

        /// <summary>
        /// Matrix to the power
        /// </summary>
        public static double[,] MPow(double[,] matrix, double power) {
            double[,] result = new double[matrix.GetLength(0), matrix.GetLength(1)];

            for (int i = 0; i < result.GetLength(0); i++) {
                for (int j = 0; j < result.GetLength(1); j++) {
                    // Negative entries become 0 and entries above 1 become 1 before the power. For
                    // example, 0.25 raised to 0.5 gives 0.5.
                    result[i, j] = System.Math.Pow(Mathf.Clamp01((float)matrix[i, j]), power);
                }
            }

            return result;
        }

        public static bool AllEqual(double[,] array, double s) {
            // An empty array yields true, and the comparison is exact, with no tolerance.
            bool equal = true;

            foreach (double d in array) {
                equal = equal && (d == s);
            }

            return equal;
        }
    }
}
