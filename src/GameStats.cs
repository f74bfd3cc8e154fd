/*
 * Keeps run state in static fields shared across scenes. One instance survives scene loads, and
 * later duplicates destroy themselves. CheckWin compares a finished potion with the recipe.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BelreTix.Utility;

public class GameStats : MonoBehaviour {

    public static GameStats Instance;

    public static ShuffleBag<int> PatientOrder;
    public static int CurrentRecipe;

    public static LinkedList<IngredientType> CorrectIngredients;

    public static float timeToFinish;
    public static int score;
    public static int totalScore;

    public static bool success;

    void Awake() {
        if (Instance != null) {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static bool CheckWin(LinkedList<Ingredient> selectedIngredients) {
        // Equal counts let the loop advance both enumerators together, so the potion must match
        // the recipe's exact order.
        if (CorrectIngredients.Count() != selectedIngredients.Count()) {
            return false;
        }

        var si = selectedIngredients.GetEnumerator();
        var ci = CorrectIngredients.GetEnumerator();
        while (si.MoveNext()) {
            ci.MoveNext();
            if (si.Current.type != ci.Current) {
                return false;
            }
        }

        return true;
    }
}
