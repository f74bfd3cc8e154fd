/*
 * Drop target for ingredients. Awake mutes every mixer parameter named in volumeNames, records the
 * start time and copies the current patient's recipe into GameStats.CorrectIngredients. Each
 * dropped ingredient is appended to the potion, unmutes its track and recolours the liquid and
 * bubbles through Utility.ColorMixer. Dropping the flask instead stores the time and the win
 * result in GameStats and loads scene 3. volumeNames and ingredientColors are both indexed by the
 * IngredientType value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using BelreTix.Utility;

public class CauldronDropZone : MonoBehaviour, IDropHandler {

    public AudioMixer mixer;
    public string[] volumeNames;
    public ParticleSystem bubbles;

    public Image cauldronLiquid;
    public Image potionColor;
    /// <summary>
    /// Six entries, one for each IngredientType before Flask; the flask branch exits before any
    /// colour lookup.
    /// </summary>
    Color[] ingredientColors = {
        Color.green,
        Color.yellow,
        Color.cyan,
        Color.magenta,
        new Color(150/255f, 75/255f, 0f),
        new Color(255/255f, 127/255f, 0f)
    };
    /// <summary>
    /// A set, so dropping the same ingredient again leaves the mix unchanged.
    /// </summary>
    HashSet<Color> potionColors = new HashSet<Color>();

    int patientIndex;

    [System.Serializable]
    public class Recipe {
        public IngredientType[] ingredients;
    }
    public Recipe[] recipes;
    public GameObject[] patientInfo;

    public float startTime;

    LinkedList<Ingredient> potion = new LinkedList<Ingredient>();

	// Use this for initialization
	void Awake () {
        foreach (string name in volumeNames) {
            mixer.SetFloat(name, -80f);
        }

        startTime = Time.time;

        // PatientChooser sets this value before this scene; it indexes both recipes and
        // patientInfo.
        patientIndex = GameStats.CurrentRecipe;   

        GameStats.CorrectIngredients = new LinkedList<IngredientType>();
        for (int i = 0; i < recipes[patientIndex].ingredients.Length; i++) {
            GameStats.CorrectIngredients.AddLast(recipes[patientIndex].ingredients[i]);
        }

        patientInfo[patientIndex].SetActive(true);
	}

    public void OnDrop(PointerEventData eventData) {
        Ingredient ingredient = eventData.pointerDrag.GetComponent<Ingredient>();
        if (ingredient.type == IngredientType.Flask) {
            GameStats.timeToFinish = Time.time - startTime;            
            // Compares the dropped sequence, in order, with the recipe copied in Awake.
            GameStats.success = GameStats.CheckWin(potion);

            SceneManager.LoadScene(3);
        } else {
            potion.AddLast(ingredient);

            if(ingredient.type == IngredientType.BellOfCow) {
                int numBells = 0;
                foreach(Ingredient ingr in potion) {
                    if(ingr.type == IngredientType.BellOfCow) {
                        numBells++;
                    }
                }

                // A fourth or later bell returns before the colour update. It has already been
                // added to the potion, though, so it still counts in CheckWin.
                if (numBells > 3) {
                    return;
                }

                if(numBells == 1) {
                    mixer.SetFloat(volumeNames[(int)ingredient.type], 0f);
                } else {
                    // A second or third bell unmutes volumeNames entry 6 or 7.
                    mixer.SetFloat(volumeNames[4 + numBells], 0f);
                }
            }

            mixer.SetFloat(volumeNames[(int)ingredient.type], 0f);

            potionColors.Add(ingredientColors[(int)ingredient.type]);
            Color result = Utility.ColorMixer(potionColors);

            cauldronLiquid.color = result;
            bubbles.startColor = result;
        }
    }

    /// <summary>
    /// Restores the state Awake set up, except for startTime and the recipe.
    /// </summary>
    public void ResetPotion() {
        potion.Clear();
        potionColors.Clear();

        cauldronLiquid.color = Color.white;
        bubbles.startColor = Color.white;

        foreach (string name in volumeNames) {
            mixer.SetFloat(name, -80f);
        }
    }
}
