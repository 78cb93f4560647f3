/*
 * Tests that localized labels get their text and font from the first LocalizationManager, in the
 * UI culture with English as the fallback. Nine localizer components get every public Text field
 * filled by reflection, so any label left unset shows up as a failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : EngineTest
{
    static LocalizationManager Manager(string english, string russian)
    {
        LocalizationManager manager = Go("Localization").AddComponent<LocalizationManager>();
        manager.englishFont = new Font { name = english };
        manager.russianFont = new Font { name = russian };
        return manager;
    }

    [Theory]
    [InlineData("en-US", "Credits", "EnglishFont")]
    [InlineData("ru-RU", "Авторы", "RussianFont")]
    [InlineData("fr-FR", "Credits", "EnglishFont")]
    public void EveryLocalizerSetsItsLabelsInTheSystemLanguageWithEnglishAsTheFallback(string culture, string credits, string font)
    {
        // CurrentUICulture is shared across tests, so it is restored in finally even when an
        // assertion fails.
        CultureInfo saved = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            LocalizationManager first = null, later = null;
            List<Text> labels = new List<Text>();
            // The splash manager has to survive. The one made in main_menu is dropped, so its
            // LaterFont never reaches a label.
            Engine.Open("splash", () => first = Manager("EnglishFont", "RussianFont"));
            // Set before main_menu opens so the win title starts with the level number 7.
            MySceneManager.levelNum = 7;
            Engine.Open("main_menu", () =>
            {
                later = Manager("LaterFont", "LaterFont");
                Go("Store").AddComponent<IAPManagerFibrum>();
                GameObject ui = Go("UI");
                PurchaseMenuManager purchase = ui.AddComponent<PurchaseMenuManager>();
                purchase.packID = 2;
                foreach (Type type in new[] { typeof(MainMenuLocalization), typeof(CreditsLocalization), typeof(LevelMenuLocalization),
                    typeof(LoadingLocalization), typeof(GamePlayLocalization), typeof(FirstLevelLocalization), typeof(StopButtonLocalization),
                    typeof(WindTutorialLocalization), typeof(PurchaseMenuLocalization) })
                {
                    Component localizer = ui.AddComponent(type);
                    // Every public Text or Text[] field gets a new label named after the field.
                    // That lets the credits and winTitle checks find them by name.
                    foreach (FieldInfo field in type.GetFields().Where(f => f.FieldType == typeof(Text) || f.FieldType == typeof(Text[])))
                    {
                        Text label = Label(field.Name, ui);
                        labels.Add(label);
                        field.SetValue(localizer, field.FieldType == typeof(Text) ? label : new[] { label });
                    }
                }
                ui.GetComponent<PurchaseMenuLocalization>().purchaseMenuManager = purchase;
            });
            // 0.06 s is long enough for every localizer to have filled its labels.
            Engine.Run(0.06f);
            Assert.True(first && !later && LocalizationManager.Inctance == first);
            // fr-FR has no table of its own, so it gets the English text and font.
            Assert.All(labels, label => Assert.True(label.text.Trim() != "error" && label.font.name == font, label.name));
            Assert.DoesNotContain("Error:", output.ToString());
            Assert.Equal(credits, labels.Single(label => label.name == "credits").text);
            Assert.StartsWith("7 ", labels.Single(label => label.name == "winTitle").text);
        }
        finally
        {
            CultureInfo.CurrentUICulture = saved;
        }
    }

    [Fact]
    public void AnUnknownKeyLogsAnErrorAndReadsError()
    {
        Manager("EnglishFont", "RussianFont");
        // An unknown key returns the literal "error" and logs the missing id.
        Assert.Equal("error", LocalizationManager.Inctance.GetText("no_such_key"));
        Assert.Contains("Error: no local string with idno_such_key", output.ToString());
    }
}
