/*
 * Declares an empty DataPrefs class in the SelteMex namespace.
 */
using UnityEngine;

namespace SelteMex
{
    public class DataPrefs
    {
    }
}
