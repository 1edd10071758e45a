/*
 * Resets game state between tests: the first call snapshots the game assembly's writable static
 * fields, and each call restores them and points the engine host at a data folder, new unless one
 * is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh game world for each test: the game's statics as at start, a new data folder.</summary>
public static class World
{
    /// <summary>
    /// The snapshot is taken once; renew entries store null and get a new instance on each reset.
    /// </summary>
    static List<(FieldInfo field, object value, bool renew)> statics;

    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "dressup-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Empties the world (no scene) with the game's statics back at their start values.</summary>
    public static string Fresh(string dataFolder = null)
    {
        ResetStatics();
        dataFolder ??= NewDataFolder();
        EngineHost.Reset(dataFolder);
        return dataFolder;
    }

    static void ResetStatics()
    {
        if (statics == null)
        {
            Assembly game = typeof(GameStart).Assembly;
            var types = game.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
            // Statics declared on closed generic base types from the game assembly are missed by
            // DeclaredOnly on their subclasses, so those bases are added.
            types.AddRange(types.Select(t => t.BaseType).Where(b => b != null && b.IsGenericType && b.Assembly == game).ToList());
            statics = new List<(FieldInfo, object, bool)>();
            foreach (Type t in types.Distinct())
            {
                // Runs static initializers first so the snapshot holds their values.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        object value = f.GetValue(null);
                        // Non-string objects are rebuilt through a parameterless constructor,
                        // public or not, so a collection filled by its initializer comes back
                        // empty.
                        bool renew = value != null && !f.FieldType.IsValueType && f.FieldType != typeof(string);
                        statics.Add((f, renew ? null : value, renew));
                    }
            }
        }
        foreach (var (field, value, renew) in statics)
            field.SetValue(null, renew ? Activator.CreateInstance(field.FieldType, true) : value);
    }
}
