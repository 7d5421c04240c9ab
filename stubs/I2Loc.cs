// Stand-in for the I2 Localization library: terms read from src/Resources/I2Languages.tsv,
// one term a line with a column per language.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage = "English";
    }

    public static class ScriptLocalization
    {
        public static string Get(string term)
        {
            string[][] rows = File.ReadAllLines(Resources.Root + "I2Languages.tsv").Select(line => line.Split('\t')).ToArray();
            return rows.First(row => row[0] == term)[Array.IndexOf(rows[0], LocalizationManager.CurrentLanguage)];
        }
    }
}
