// The start: plays the engine's host part on the stand-in engine. It builds the game's four scenes
// in code with the fields a scene would hold, loads them, runs frames, turns typed commands into
// clicks, drags and button presses, and prints what the scene shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host {

    /// <summary>
    /// Index-aligned with Complaints and Recipes: patient i has Complaints[i] and is cured by
    /// Recipes[i], and the cauldron scene builds its info texts in this order.
    /// </summary>
    static readonly Type[] PatientTypes = { typeof(Chris), typeof(Jeffey), typeof(Percy) };
    static readonly string[] Complaints = { "a fever", "a headache", "a hurt finger" };
    /// <summary>
    /// Each recipe lists its ingredients in drop order, and a type may repeat, as BellOfCow does.
    /// </summary>
    static readonly IngredientType[][] Recipes = {
        new[] { IngredientType.EyeOfNewt, IngredientType.ToeOfFrog },
        new[] { IngredientType.BandOfLance, IngredientType.TongueOfDog, IngredientType.BellOfCow },
        new[] { IngredientType.ManeOfTrump, IngredientType.BellOfCow, IngredientType.BellOfCow }
    };

    public int scene;
    public bool quit;
    public List<Ingredient> ingredients;
    /// <summary>
    /// Null outside the cauldron scene; Show prints liquid, bubbles and audio only when it is set.
    /// </summary>
    public CauldronDropZone cauldron;

    /// <summary>
    /// Set when a scene has just been built; Step clears it and runs that scene's first frame
    /// before invoking started.
    /// </summary>
    bool loaded;
    /// <summary>
    /// What the host does in a new scene once its scripts have started.
    /// </summary>
    Action started;
    /// <summary>
    /// Every text made by AddText in the current scene, in creation order; tests index into it.
    /// </summary>
    List<Text> texts;
    /// <summary>
    /// Each button of the current scene with its action; keys may be destroyed or hidden, which
    /// Buttons filters out.
    /// </summary>
    Dictionary<GameObject, Action> buttons;

    public static void Main() {
        Host host = new Host();
        Console.Write(host.Show());
        string line;
        while (!host.quit && (line = Console.ReadLine()) != null) {
            Console.Write(host.Command(line.Trim()));
        }
    }

    /// <summary>
    /// LoadScene only marks scene 0 pending, so the builders must be registered first; Step's frame
    /// then builds it and, through loaded, runs its first frame.
    /// </summary>
    public Host() {
        Register(0, Title);
        Register(1, Patients);
        Register(2, Cauldron);
        Register(3, End);
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(0);
        Step(false);
    }

    /// <summary>
    /// Runs the frame of the command, and after a scene load the new scene's first frame.
    /// </summary>
    public string Command(string line) {
        // Tried as click, then as a whole-line button name, then as 'drop' plus a type name, e.g.
        // 'drop EyeOfNewt'; click wins over any button of that name.
        string[] words = line.Split(' ');
        GameObject button = Buttons().FirstOrDefault(b => b.name == line);
        Ingredient ingredient = words.Length == 2 && words[0] == "drop"
            ? ingredients.FirstOrDefault(i => i.type.ToString() == words[1]) : null;
        if (line == "click") {
            Step(true);
        } else if (button != null) {
            // The action runs before the frame, so a scene load it asks for happens at that
            // frame's end.
            buttons[button]();
            Step(false);
        } else if (ingredient != null) {
            Drop(ingredient);
            Step(false);
        } else {
            return "nothing here answers to '" + line + "'\n";
        }
        return quit ? "" : Show();
    }

    public string Show() {
        StringBuilder shown = new StringBuilder("scene " + scene + "\n");
        // The null check skips texts destroyed with their objects, since a destroyed object equals
        // null here.
        foreach (Text text in texts.Where(t => t != null && t.gameObject.activeInHierarchy)) {
            shown.AppendLine("  text: " + text.text);
        }
        if (cauldron != null) {
            ParticleSystem bubbles = cauldron.bubbles;
            shown.AppendLine("  liquid: " + Show(cauldron.cauldronLiquid.color));
            shown.AppendLine("  bubbles: " + (bubbles.isPlaying ? "playing, " : "stopped, ")
                + (bubbles.emission.enabled ? "emitting, " : "not emitting, ") + Show(bubbles.startColor));
            // A name is audible only if its mixer value was set and is above -80 dB; names come in
            // volumeNames order, not drop order.
            shown.AppendLine("  audible: " + string.Join(" ",
                cauldron.volumeNames.Where(n => cauldron.mixer.GetFloat(n, out float volume) && volume > -80f)));
        }
        shown.AppendLine("  buttons: " + string.Join(" ", Buttons().Select(b => b.name)));
        return shown.ToString();
    }

    /// <summary>
    /// The buttons there are: those whose object is alive and active.
    /// </summary>
    IEnumerable<GameObject> Buttons() {
        return buttons.Keys.Where(b => b != null && b.activeInHierarchy);
    }

    /// <summary>
    /// Alpha is left out; white prints as (1.00, 1.00, 1.00).
    /// </summary>
    static string Show(Color color) {
        return string.Format("({0:F2}, {1:F2}, {2:F2})", color.r, color.g, color.b);
    }

    /// <summary>
    /// Each load starts with empty per-scene lists and a null cauldron, so the old scene's texts
    /// and buttons are never shown again.
    /// </summary>
    void Register(int index, Action build) {
        SceneManager.Register(index, () => {
            scene = index;
            loaded = true;
            started = null;
            cauldron = null;
            ingredients = new List<Ingredient>();
            texts = new List<Text>();
            buttons = new Dictionary<GameObject, Action>();
            build();
        });
    }

    /// <summary>
    /// click holds only the first frame. Each frame that builds a scene is followed by one more, so
    /// the new scripts' Start runs before started; the loop repeats if that frame loads again.
    /// </summary>
    void Step(bool click) {
        Engine.RunFrame(click);
        while (loaded) {
            loaded = false;
            Engine.RunFrame(false);
            if (started != null) {
                started();
            }
        }
    }

    /// <summary>
    /// From the shelf onto the cauldron, in the order the event system calls the handlers.
    /// </summary>
    void Drop(Ingredient ingredient) {
        PointerEventData data = new PointerEventData();
        data.pointerDrag = ingredient.gameObject;
        // The centre of the 800 by 600 screen the engine reports.
        data.position = new Vector2(400, 300);
        ingredient.OnBeginDrag(data);
        ingredient.OnDrag(data);
        cauldron.OnDrop(data);
        // Only a Flask stops the particles, through the handler an animation event on the bubbles
        // object would call.
        if (ingredient.type == IngredientType.Flask) {
            cauldron.bubbles.gameObject.SendMessage("StopParticles");
        }
        ingredient.OnEndDrag(data);
    }

    void Title() {
        new GameObject("stats").AddComponent<GameStats>();
        LevelManager levels = new GameObject("levels").AddComponent<LevelManager>();
        Button("play", null, () => levels.LoadLevel(1));
        Button("quit", null, levels.Quit);
        // The text and close button are children of the page, so once it is gone only play and
        // quit remain.
        PageManager page = Make("instructions", null).AddComponent<PageManager>();
        AddText(page.gameObject, "How to play: type click to hear the patient out. At the cauldron, "
            + "type drop and an ingredient (" + string.Join(", ", Enum.GetNames(typeof(IngredientType)).Take(6))
            + ") for each of the recipe's, in its order, then drop Flask to bottle the potion. "
            + "Type a button's name to press it.");
        Button("close", page.gameObject, page.DestroyPage);
    }

    void Patients() {
        GameObject[] patients = PatientTypes.Select(Patient).ToArray();
        new GameObject("chooser").AddComponent<PatientChooser>().Patients = patients;
        // Runs after the first frame; First throws if no patient is active by then.
        started = () => patients.First(p => p.activeSelf).SendMessage("TriggerSpeech");
    }

    GameObject Patient(Type type) {
        GameObject patient = Make(type.Name, null);
        patient.SetActive(false);
        Component script = patient.AddComponent(type);
        // Two hidden speech texts per patient, set through public fields; three patients make six
        // texts, Percy's first at index 4.
        for (int n = 1; n <= 2; n++) {
            Text text = AddText(patient, "");
            text.gameObject.SetActive(false);
            type.GetField("SpeechBubble" + n).SetValue(script, text.gameObject);
            type.GetField("Text" + n).SetValue(script, text);
        }
        return patient;
    }

    void Cauldron() {
        GameObject canvas = Make("canvas", null);
        canvas.AddComponent<Canvas>();
        GameObject shelf = Make("shelf", canvas);
        GameObject placeholder = Make("placeholder", null);
        // Added in enum order, so each item's sibling index equals its type's value.
        foreach (IngredientType type in Enum.GetValues(typeof(IngredientType))) {
            GameObject item = Make(type.ToString(), shelf);
            item.AddComponent<CanvasGroup>();
            Ingredient ingredient = item.AddComponent<Ingredient>();
            ingredient.type = type;
            ingredient.placeholderPrefab = placeholder;
            ingredients.Add(ingredient);
        }
        cauldron = Make("cauldron", canvas).AddComponent<CauldronDropZone>();
        cauldron.mixer = new AudioMixer();
        // Two extra layers for a second and third BellOfCow; Show reads these names back from the
        // mixer.
        cauldron.volumeNames = Enum.GetNames(typeof(IngredientType)).Take(6)
            .Concat(new[] { "BellOfCow2", "BellOfCow3" }).ToArray();
        cauldron.cauldronLiquid = Make("liquid", cauldron.gameObject).AddComponent<Image>();
        GameObject bubbles = Make("bubbles", cauldron.gameObject);
        cauldron.bubbles = bubbles.AddComponent<ParticleSystem>();
        bubbles.AddComponent<AnimationEvents>();
        cauldron.recipes = Recipes.Select(r => new CauldronDropZone.Recipe { ingredients = r }).ToArray();
        // One hidden line per patient, e.g. 'Chris has a fever. Recipe: EyeOfNewt, ToeOfFrog'.
        cauldron.patientInfo = PatientTypes.Select((type, i) => {
            GameObject info = AddText(canvas, type.Name + " has " + Complaints[i] + ". Recipe: "
                + string.Join(", ", Recipes[i])).gameObject;
            info.SetActive(false);
            return info;
        }).ToArray();
        Button("reset", canvas, cauldron.ResetPotion);
        // After the first frame, so the bubbles report playing when the scene is first shown.
        started = () => bubbles.SendMessage("PlayParticles");
    }

    void End() {
        LevelManager levels = new GameObject("levels").AddComponent<LevelManager>();
        GameOver gameOver = new GameObject("gameover").AddComponent<GameOver>();
        gameOver.gameoverText = AddText(null, "The potion didn't work.");
        gameOver.next = Button("next", null, () => levels.LoadLevel(1));
        Button("menu", null, () => levels.LoadLevel(0));
    }

    /// <summary>
    /// A UI object, with a RectTransform for its transform.
    /// </summary>
    static GameObject Make(string name, GameObject parent) {
        GameObject made = new GameObject(name, typeof(RectTransform));
        if (parent != null) {
            made.transform.SetParent(parent.transform);
        }
        return made;
    }

    Text AddText(GameObject parent, string words) {
        Text text = Make("text", parent).AddComponent<Text>();
        text.text = words;
        texts.Add(text);
        return text;
    }

    GameObject Button(string name, GameObject parent, Action click) {
        GameObject button = Make(name, parent);
        // The indexer replaces an earlier action for the same object; Command takes the first live
        // button whose name matches.
        buttons[button] = click;
        return button;
    }
}
