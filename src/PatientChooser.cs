/*
 * Draws the next patient index from a shuffled bag stored in GameStats, publishes it as
 * CurrentRecipe and activates that patient.
 */
using System.Linq;
using UnityEngine;

using BelreTix.Utility;

public class PatientChooser : MonoBehaviour
{
    public GameObject[] Patients;

    private void Start() {
        // The bag is static, so it is built once, and each patient comes up once before any
        // repeats.
        if(GameStats.PatientOrder == null) {
            InitPatients();
        }

        GameStats.CurrentRecipe = GameStats.PatientOrder.Next();
        Patients[GameStats.CurrentRecipe].SetActive(true);        
    }

    private void InitPatients() {
        GameStats.PatientOrder = new ShuffleBag<int>(Patients.Length);
        foreach(int i in Enumerable.Range(0, Patients.Length)) {
            GameStats.PatientOrder.Add(i, 1);
        }
    }

    private void Update() {
        
    }
}
