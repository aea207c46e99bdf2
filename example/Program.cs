/*
 * Runs the game as a text loop: it builds the scenes, loads the menu, then reads one command per
 * line and turns it into mouse, key, scroll or button input. The engine advances only on wait, and
 * a snapshot of the scene is printed after each wait. The first frame of a wait uses up the
 * pending click, keys and scroll, which are then cleared, while the mouse position stays until the
 * next mouse command.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host part that Unity would play: loads the menu, reads typed input a line at a time and prints
/// what the screen would show after each wait.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Invariant culture makes the float parsing below and the printed decimals use a dot on
        // any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load(0);
        // Starts the pointer at the screen centre, (400, 300), which ScreenToWorldPoint maps to
        // the camera's own position.
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Console.WriteLine("commands: mouse X Y, click, key NAME, scroll D, press NAME, wait N");
        // One frame runs before the first snapshot so the menu's behaviours get Start.
        Engine.Frame();
        Console.WriteLine(Shown());
        string line;
        // Stops at the end of input, or once Application.Quit has been called.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x = 0, y = 0;
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "mouse" when words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y):
                    Input.mousePosition = new Vector3(x, y, 0);
                    break;
                case "click":
                    Input.mouseDown = true;
                    break;
                case "key" when words.Length == 2:
                    Input.keys.Add(words[1]);
                    break;
                case "scroll" when words.Length == 2 && float.TryParse(words[1], out y):
                    Input.mouseScrollDelta = new Vector2(0, y);
                    break;
                // A pressed button's method runs at once, between frames. Each level clears the
                // table, so in a level every press reports no such button.
                case "press" when words.Length == 2 && Scenes.buttons.ContainsKey(words[1]):
                    Scenes.buttons[words[1]]();
                    break;
                case "press":
                    Console.WriteLine("no such button here: " + line);
                    break;
                case "wait" when words.Length == 2 && int.TryParse(words[1], out int frames):
                    Engine.Run(frames);
                    Console.WriteLine(Shown());
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }

    static string Shown()
    {
        if (Engine.scene == 0)
        {
            // A level button reads unlocked or locked when its image colour equals that field, and
            // starting for any other colour. The canvas's last child is the panel in front.
            string levels = string.Join(", ", Scenes.levelButtons.Select(b => b.gameObject.name + (b.image.color.Equals(b.unlocked) ? " unlocked" : b.image.color.Equals(b.locked) ? " locked" : " starting")));
            return "[menu] " + levels + "; in front: " + Scenes.canvas.GetChild(Scenes.canvas.childCount - 1).gameObject.name;
        }
        Transform player = Scenes.player.transform;
        Slider bombs = Scenes.bombBar;
        // The radar figure is the arrow's z turn plus 90, wrapped below 360: a turn of 300 prints
        // 30.
        return $"[level {Engine.scene}] t={Engine.time:0.00} player {Place(player)} heading {player.rotation.eulerAngles.z:0} speed {Scenes.player.GetComponent<playerFly>().flySpeed:0.#}"
            + $" (needle {Scenes.needle.GetComponent<RectTransform>().rotation.eulerAngles.z:0})"
            + $" | health {Scenes.healthBar.value:0}/{Scenes.healthBar.maxValue:0} bombs {bombs.value:0}/{bombs.maxValue:0} | money {Scenes.money.GetComponent<Text>().text ?? "$0"}"
            + $" | Circinae {Place(Scenes.carrier.transform)} | radar arrow {(Scenes.arrow.transform.rotation.eulerAngles.z + 90) % 360:0}"
            + $" | enemy planes {string.Join(" ", GameObject.FindGameObjectsWithTag("EnemyPlane").Select(p => Place(p.transform)))}"
            + $" | scenery {GameObject.FindGameObjectsWithTag("Terrain").Length}" + Environment.NewLine + "  console: " + Scenes.consol.GetComponent<Text>().text;
    }

    static string Place(Transform t)
    {
        return $"({t.position.x:0.0}, {t.position.y:0.0})";
    }
}
