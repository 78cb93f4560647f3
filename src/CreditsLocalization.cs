/*
 * Fills the credits screen. Each Text gets its font from lm.GetFont and its string from
 * lm.GetText. The lookup key joins a section, a person or the thanks block, and a field, with SEP
 * between them. lm and the key constants are inherited members, since this class does not declare
 * them.
 */
using UnityEngine;
using UnityEngine.UI;


public class CreditsLocalization : LocalozationBase
{

    /// <summary>
    /// Each of the three credited entries has a title, a name and a link Text, all assigned in the
    /// Inspector. Start writes to every one of these fields, so a missing reference makes it throw.
    /// </summary>
    public Text kostyaTitle;
    public Text kostyaName;
    public Text kostyaLink;
    public Text borisTitle;
    public Text borisName;
    public Text borisLink;
    public Text davidTitle;
    public Text kdavidName;
    public Text davidLink;

    public Text thanksTitle;
    public Text thanksList;

    // Use this for initialization
    void Start()
    {
        // Runs the base start before any lm call, so whatever the base class sets up is ready for
        // the font and text lookups below.
        base.Start();
        kostyaTitle.font = lm.GetFont();
        kostyaName.font = lm.GetFont();
        kostyaLink.font = lm.GetFont();

        borisTitle.font = lm.GetFont();
        borisName.font = lm.GetFont();
        borisLink.font = lm.GetFont();

        davidTitle.font = lm.GetFont();
        kdavidName.font = lm.GetFont();
        davidLink.font = lm.GetFont();

        thanksTitle.font = lm.GetFont();
        thanksList.font = lm.GetFont();

        kostyaTitle.font = lm.GetFont();
        kostyaName.font = lm.GetFont();
        kostyaLink.font = lm.GetFont();

        borisTitle.font = lm.GetFont();
        borisName.font = lm.GetFont();
        borisLink.font = lm.GetFont();

        davidTitle.font = lm.GetFont();
        kdavidName.font = lm.GetFont();
        davidLink.font = lm.GetFont();

        thanksTitle.font = lm.GetFont();
        thanksList.font = lm.GetFont();

        // For example, CREDITS + SEP + KOSTYA + SEP + TITLE builds a single key ordered as
        // section, then person, then field. The thanks block follows the same pattern but uses
        // LIST where the people use NAME and LINK.
        kostyaTitle.text = lm.GetText(CREDITS + SEP + KOSTYA + SEP + TITLE);
        kostyaName.text = lm.GetText(CREDITS + SEP + KOSTYA + SEP + NAME);
        kostyaLink.text = lm.GetText(CREDITS + SEP + KOSTYA + SEP + LINK);

        borisTitle.text = lm.GetText(CREDITS + SEP + BORIS + SEP + TITLE);
        borisName.text = lm.GetText(CREDITS + SEP + BORIS + SEP + NAME);
        borisLink.text = lm.GetText(CREDITS + SEP + BORIS + SEP + LINK);
        
        davidTitle.text = lm.GetText(CREDITS + SEP + DAVID + SEP + TITLE);
        kdavidName.text = lm.GetText(CREDITS + SEP + DAVID + SEP + NAME);
        davidLink.text = lm.GetText(CREDITS + SEP + DAVID + SEP + LINK);

        thanksTitle.text = lm.GetText(CREDITS + SEP + THANKS + SEP + TITLE);
        thanksList.text = lm.GetText(CREDITS + SEP + THANKS + SEP + LIST);

        kostyaTitle.text = lm.GetText(CREDITS + SEP + KOSTYA + SEP + TITLE);
        kostyaName.text = lm.GetText(CREDITS + SEP + KOSTYA + SEP + NAME);
        kostyaLink.text = lm.GetText(CREDITS + SEP + KOSTYA + SEP + LINK);

        borisTitle.text = lm.GetText(CREDITS + SEP + BORIS + SEP + TITLE);
        borisName.text = lm.GetText(CREDITS + SEP + BORIS + SEP + NAME);
        borisLink.text = lm.GetText(CREDITS + SEP + BORIS + SEP + LINK);

        davidTitle.text = lm.GetText(CREDITS + SEP + DAVID + SEP + TITLE);
        kdavidName.text = lm.GetText(CREDITS + SEP + DAVID + SEP + NAME);
        davidLink.text = lm.GetText(CREDITS + SEP + DAVID + SEP + LINK);

        thanksTitle.text = lm.GetText(CREDITS + SEP + THANKS + SEP + TITLE);
        thanksList.text = lm.GetText(CREDITS + SEP + THANKS + SEP + LIST);
    }
}
