// The host's part: builds the scene, runs frames and reads typed commands until the input ends.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Build resets the engine and activates the scene, so Awake and OnEnable have already run; this
// first frame runs Start and the first Update before any command is read.
Scene.Build();
Engine.Frame();
var help = "commands: click NAME, press X Y, release, wait SECONDS, show";
Console.WriteLine(help);
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A blank line splits into no words and gives an empty command, which falls to default and
    // prints the help.
    switch (words.Length > 0 ? words[0] : "")
    {
        case "click":
            if (!Engine.Click(words[1]))
                Console.WriteLine("no active button " + words[1]);
            break;
        case "press":
            // Only the pointer is set here; the game reads it on the next frame, and it stays down
            // until release.
            Input.mouseDown = true;
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
            break;
        case "release":
            Input.mouseDown = false;
            break;
        case "wait":
            Engine.Wait(float.Parse(words[1]));
            break;
        case "show":
            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (transform.parent == null)
                    Show(transform, "");
            break;
        default:
            Console.WriteLine(help);
            break;
    }
    // Every command, including show and unknown ones, is followed by exactly one frame; wait runs
    // its own frames first.
    Engine.Frame();
}

// Prints the active tree depth first, two spaces deeper per level, adding a label's text and a red
// mark, an enabled image's sprite name, and whether a button is disabled; an inactive object hides
// its whole subtree.
static void Show(Transform transform, string indent)
{
    if (!transform.gameObject.activeSelf)
        return;
    var text = transform.GetComponent<TextMeshProUGUI>();
    var image = transform.GetComponent<Image>();
    var button = transform.GetComponent<Button>();
    Console.WriteLine(indent + transform.gameObject.name
        + (text != null ? " \"" + text.text + "\"" + (text.color == Color.red ? " red" : "") : "")
        + (image != null && image.enabled && image.sprite != null ? " [" + image.sprite.name + "]" : "")
        + (button != null && !button.enabled ? " (disabled)" : ""));
    for (int i = 0; i < transform.childCount; i++)
        Show(transform.GetChild(i), indent + "  ");
}
