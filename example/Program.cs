using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The host's part on the console: loads the scene, then plays Unity's part for each command read
// from standard input (touch, leave, move, wait, click, destroy, show).
Scene.Load();
GameObject player = GameController.Instance.player.gameObject;
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    string[] words = line.Trim().Split(' ', 2);
    string command = words[0];
    string arg = words.Length > 1 ? words[1].Trim() : null;
    string[] xy = arg?.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    GameObject target = arg == null ? null : UnityHost.Find(arg);
    if (command == "move" && xy.Length == 2 && Parse(xy[0], out float x) && Parse(xy[1], out float y))
    {
        player.transform.position = new Vector3(x, y, player.transform.position.z);
    }
    else if (command == "wait" && Parse(arg, out float seconds))
    {
        UnityHost.Run(seconds);
    }
    else if (command == "click" && arg != null)
    {
        MethodInfo button = typeof(RioGamePanel).GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (button == null)
        {
            Console.WriteLine("no button " + arg);
        }
        else
        {
            button.Invoke(CatRioUIManager.Instance.rioGamePanel, null);
        }
    }
    else if (arg == null || command is not ("touch" or "leave" or "destroy" or "show"))
    {
        Console.WriteLine("unknown command: " + line);
    }
    else if (target == null)
    {
        Console.WriteLine("no object " + arg);
    }
    else if (command == "touch")
    {
        UnityHost.Touch(player, target);
    }
    else if (command == "leave")
    {
        UnityHost.Leave(player, target);
    }
    else if (command == "destroy")
    {
        UnityEngine.Object.Destroy(target);
    }
    else
    {
        Transform t = target.transform;
        Console.WriteLine(target.name + " active=" + target.activeSelf + " pos=" + Format(t.position) + " scale=" + Format(t.localScale));
        foreach (Component component in target.GetComponents<Component>())
        {
            if (component.GetType() != typeof(Transform))
            {
                Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", Members(component)));
            }
        }
    }
}

static bool Parse(string text, out float value)
{
    return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
}

// Public fields and properties of plain values, static ones included, below Component.
static IEnumerable<string> Members(Component component)
{
    foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
    {
        string value = Format(member is FieldInfo field ? field.GetValue(component) : (member as PropertyInfo)?.GetValue(component));
        if (value != null && member.DeclaringType != typeof(Component) && member.DeclaringType != typeof(UnityEngine.Object))
        {
            yield return member.Name + "=" + value;
        }
    }
}

static string Format(object value)
{
    return value switch
    {
        float number => Number(number),
        int or bool or Enum => value.ToString(),
        string text => "\"" + text.Replace("\n", "\\n") + "\"",
        Vector2 v => "(" + Number(v.x) + ", " + Number(v.y) + ")",
        Vector3 v => "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")",
        _ => null
    };
}

static string Number(float number)
{
    return (Math.Round(number, 2) + 0).ToString("0.##", CultureInfo.InvariantCulture);
}
