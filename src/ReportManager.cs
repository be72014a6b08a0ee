/*
 * Builds a written report from ten dropdowns whose choices depend on which objects the player has
 * collected, and shows it in a Text. Every frame the option lists are rebuilt from the collected
 * names held by the object handler, with each list starting from a bracketed placeholder. Then the
 * dropdown captions are refreshed, and the report is reassembled from fixed text fragments and the
 * current captions. The same frame picks one of two final-email sprites from the chosen event
 * description. Start runs the same rebuild once, so the captions hold text from the rebuilt lists
 * before the first report is assembled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportManager : MonoBehaviour
{
    public GameManager gm;
    /// <summary>
    /// Every option rule in RefreshOptions is a membership test by name against this handler's
    /// collectedObjectsName, so changing an object's name there changes which report options it
    /// unlocks.
    /// </summary>
    public ObjectHandler objHandler;
    /// <summary>
    /// Each dropdown feeds one slot of the report, but only its caption Text is read when the
    /// report is built, not its selected index.
    /// </summary>
    public Dropdown eventAdjectiveDD, nameDD, jobTitleDD, personalityDD, activityNum1DD, activityNum2DD, lifestyleAdjectiveDD, jobTaskDD, leaveMethodDD, recommendationDD;
    /// <summary>
    /// Caption Texts in the same order as the dropdowns above, followed by reportText, the Text
    /// that displays the assembled report.
    /// </summary>
    public Text eventAdjectiveText, nameText, jobTitleText, personalityText, activityNum1Text, activityNum2Text, lifestyleAdjectiveText, jobTaskText, leaveMethodText, recommendationText, reportText;
    public bool promotionEmail;
    public Text finalEmail;
    /// <summary>
    /// Update sets this image to finalEmail_good or finalEmail_bad every frame.
    /// </summary>
    public Image finalEmail_img;
    public Sprite finalEmail_good, finalEmail_bad;
    /// <summary>
    /// Overwritten in full every frame, so it only ever holds the latest assembled report.
    /// </summary>
    string wholeReport;

    /// <summary>
    /// Fills the lists and captions before the first Update reads them, and starts the final email
    /// text blank.
    /// </summary>
    private void Start()
    {
       RefreshOptions();
       RefreshShownOptions();
       finalEmail.text = string.Empty;
    }

    public string nameChoice = "Employee #141812610",

    colour_highlight = "<color=#00ffffff>",
    colour_normal = "<color=#00000000>";

    /// <summary>
    /// Fixed fragments that Update joins with the captions. The spacing lives in the fragments:
    /// reportText3 has a space on each side, so with nothing chosen the first paragraph reads
    /// "...investigation into the [EVENT_DESCRIPTION] disappearance of [NAME]. ".
    /// </summary>
    string newLine = "\n",
    reportText1 = "Dear Upper Management, ",
    reportText2 = "The following report outlines the findings of my investigation into the ",
    reportText3 = " disappearance of ",
    reportText4 = " worked at Parasol Corp. as an ",
    reportText5 = " and was considered to be a ",
    reportText6 = " employee.",
    reportText7 = "She enjoyed ",
    reportText8 = " and ",
    reportText9 = "Everyone called ",
    reportText10 = " the office ",
    reportText11 = "During her time at Parasol Corp., ",
    reportText12 = ". She is likely to have ",
    reportText13 = "HR recommends that her office be ",

    goodEmailText = "Employee #26101418\n" +
"This letter serves as confirmation of the receipt of your report into the disappearance of Employee #14182610. \n" +
"We have noted your diligence and attention to detail in this report and as a direct result you are now permitted to bring an additional personal item to work." +
"Management would like to remind you that all employee renumeration and benefits are confidential." +
"Do not inform your co-workers.\n" +
"We would also like to notify you that this report has been filed but all other documents and records of employee *employee number* will be immediately incinerated (As per Section 23 of Employee Handbook: Termination and Turnover Fatalities Protocol\n" +
"\n" +
"The Allfather and the rest of the Parasol Corp.family would like to thank you and commend you on your continued dedication to The Cause.\n" +
"\n" +
"Sincerely,\n" +
"Kevin “ K-dawg” Jones\n" +
"Director of Human Resource",

   badEmailText = "Employee #26101418\n" +
"This letter serves as confirmation of the receipt of your report into the disappearance of* employee " +
"salma number*. We have noted your observations and actions taken.\n" +
"\n" +
"On a completely unrelated note, congratulations! You are being promoted as a direct result of your hard work." +
"Please note that promotions of this type are treated as confidential and apply immediately.\n" +
"\n" +
"Please leave your employee ID on your desk and exit your office calmly.\n" +
"\n" +
"Report to Basement Lab 72 for further instructions. We will be waiting.\n" +
"\n" +
"Sincerely,\n" +
"Kevin “K-dawg” Jones\n" +
"Director of Human Resource";

    // Update is called once per frame
    void Update()
    {
        // The options are rebuilt every frame, so a newly collected object unlocks its choices at
        // once. Across the rebuild the dropdown keeps only its selected index, so the caption
        // shows whatever option now sits at that index. An unlocked option placed earlier in a
        // list therefore moves the text the index points to.
        RefreshOptions();
        // This must follow the rebuild, because the captions read below change only here. Without
        // it, the report would use captions left over from an earlier list.
        RefreshShownOptions();
        // The report is rebuilt every frame from the caption Text of each dropdown, so whatever a
        // dropdown currently shows, including a placeholder like "[NAME]", goes straight into the
        // report. The job task phrases carry their own leading space because they follow the
        // name with no separator.
        wholeReport = reportText1 + newLine + newLine +
            reportText2 + eventAdjectiveText.text + reportText3 + nameText.text + ". " + newLine + newLine +
            nameText.text + reportText4 + jobTitleText.text + reportText5 + personalityText.text + reportText6 + newLine + newLine +
            reportText7 + activityNum1Text.text + reportText8 + activityNum2Text.text + ". " + reportText9 + nameText.text + reportText10 + lifestyleAdjectiveText.text + "." + newLine + newLine +
            reportText11 + nameText.text + jobTaskText.text + reportText12 + leaveMethodText.text + newLine + newLine +
            reportText13 + recommendationText.text;

        // Assigning the full string every frame replaces any earlier report text rather than
        // appending to it.
        reportText.text = wholeReport;
        // This is an exact string match on the caption. Only the "completely above board" option
        // gives the good sprite, and the placeholder or either darker description gives the bad
        // one.
        if (eventAdjectiveText.text == "completely above board") finalEmail_img.sprite = finalEmail_good;
        else finalEmail_img.sprite = finalEmail_bad;
    }

    /// <summary>
    /// Empties every list and puts a bracketed placeholder at index 0. A dropdown left on its first
    /// entry therefore shows the placeholder, and a dropdown with nothing unlocked offers only that
    /// entry.
    /// </summary>
    void ClearOptions()
    {
        eventAdjectiveDD.options.Clear();
        nameDD.options.Clear();
        jobTitleDD.options.Clear();
        personalityDD.options.Clear();
        activityNum1DD.options.Clear();
        activityNum2DD.options.Clear();
        lifestyleAdjectiveDD.options.Clear();
        jobTaskDD.options.Clear();
        leaveMethodDD.options.Clear();
        recommendationDD.options.Clear();
        eventAdjectiveDD.options.Add(new Dropdown.OptionData("[EVENT_DESCRIPTION]"));
        nameDD.options.Add(new Dropdown.OptionData("[NAME]"));
        jobTitleDD.options.Add(new Dropdown.OptionData("[JOB_TITLE]"));
        personalityDD.options.Add(new Dropdown.OptionData("[PERSONALITY]"));
        activityNum1DD.options.Add(new Dropdown.OptionData("[ACTIVITY_#1]"));
        activityNum2DD.options.Add(new Dropdown.OptionData("[ACTIVITY_#2]"));
        lifestyleAdjectiveDD.options.Add(new Dropdown.OptionData("[LIFESTYLE]"));
        jobTaskDD.options.Add(new Dropdown.OptionData("[JOB_ACCOMPLISHMENTS]"));
        leaveMethodDD.options.Add(new Dropdown.OptionData("[LEAVE_METHOD]"));
        recommendationDD.options.Add(new Dropdown.OptionData("[RECOMMENDATION]"));
    }

    /// <summary>
    /// Copies each dropdown's current option text into its caption Text, which is where Update
    /// reads the report words.
    /// </summary>
    void RefreshShownOptions()
    {
        eventAdjectiveDD.RefreshShownValue();
        nameDD.RefreshShownValue();
        jobTitleDD.RefreshShownValue();
        personalityDD.RefreshShownValue();
        activityNum1DD.RefreshShownValue();
        activityNum2DD.RefreshShownValue();
        lifestyleAdjectiveDD.RefreshShownValue();
        jobTaskDD.RefreshShownValue();
        leaveMethodDD.RefreshShownValue();
        recommendationDD.RefreshShownValue();
    }

    /// <summary>
    /// Appends options after the placeholders in a fixed order of independent checks. One object
    /// can unlock entries in several dropdowns, and within one check, several matching objects
    /// still add its option only once.
    /// </summary>
    void RefreshOptions()
    {
        ClearOptions();

        // Always added, so the event dropdown has at least the placeholder and this choice even
        // when nothing has been collected.
        eventAdjectiveDD.options.Add(new Dropdown.OptionData("completely above board"));
        // Any one of the listed objects adds both darker descriptions. Choosing either of them
        // makes Update show the bad email sprite.
        if (objHandler.collectedObjectsName.Contains("Case File") || objHandler.collectedObjectsName.Contains("Boots") || objHandler.collectedObjectsName.Contains("Drawer Chicken") || objHandler.collectedObjectsName.Contains("Boots") || objHandler.collectedObjectsName.Contains("Red Stain") || objHandler.collectedObjectsName.Contains("Scratch Marks") || objHandler.collectedObjectsName.Contains("Letter to Management") || objHandler.collectedObjectsName.Contains("Airvent"))
        {
            eventAdjectiveDD.options.Add(new Dropdown.OptionData("incredibly suspicious"));
            eventAdjectiveDD.options.Add(new Dropdown.OptionData("definitely sinister"));
        }

        // The numbered name is always offered. The second name needs either the Degree or the
        // Employee Card.
        nameDD.options.Add(new Dropdown.OptionData("Employee #14182610"));
        if (objHandler.collectedObjectsName.Contains("Degree") || objHandler.collectedObjectsName.Contains("Employee Card"))
        {
            nameDD.options.Add(new Dropdown.OptionData("Salma “Salma” van Wyk"));
        }

        // Job title has no unconditional option, so with neither object collected it offers only
        // "[JOB_TITLE]".
        if (objHandler.collectedObjectsName.Contains("Degree"))
        {
            jobTitleDD.options.Add(new Dropdown.OptionData("Engineer"));
        }
        if (objHandler.collectedObjectsName.Contains("Scratch Marks"))
        {
            jobTitleDD.options.Add(new Dropdown.OptionData("Werewolf"));
        }


        // Each personality check is separate, so an object named in two checks adds two options.
        // For example, Books adds both "rule defying" and "ice-cream obsessed".
        if (objHandler.collectedObjectsName.Contains("Cookies") || objHandler.collectedObjectsName.Contains("Ice-cream Cone Plushie") || objHandler.collectedObjectsName.Contains("Books"))
        {
            personalityDD.options.Add(new Dropdown.OptionData("rule defying"));
        }
        if (objHandler.collectedObjectsName.Contains("Employee Of The Month"))
        {
            personalityDD.options.Add(new Dropdown.OptionData("competent"));
        }
        if (objHandler.collectedObjectsName.Contains("Boots") || objHandler.collectedObjectsName.Contains("Drawer Chicken") || objHandler.collectedObjectsName.Contains("Case File"))
        {
            personalityDD.options.Add(new Dropdown.OptionData("traitorous"));
        }
        if (objHandler.collectedObjectsName.Contains("Mug") || objHandler.collectedObjectsName.Contains("Ice-cream Cone Plushie") || objHandler.collectedObjectsName.Contains("Overturned Bin") || objHandler.collectedObjectsName.Contains("Books") || objHandler.collectedObjectsName.Contains("Phone"))
        {
            personalityDD.options.Add(new Dropdown.OptionData("ice-cream obsessed"));
        }

        if (objHandler.collectedObjectsName.Contains("Plane Ticket") || objHandler.collectedObjectsName.Contains("Framed Picture"))
        {
            // Both activity dropdowns receive the same option in the same order, so their lists
            // stay identical and one activity can be picked in both slots.
            activityNum1DD.options.Add(new Dropdown.OptionData("travelling to Italy")); activityNum2DD.options.Add(new Dropdown.OptionData("travelling to Italy"));
        }
        if (objHandler.collectedObjectsName.Contains("Framed Picture") || objHandler.collectedObjectsName.Contains("Motivational Poster"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("cats")); activityNum2DD.options.Add(new Dropdown.OptionData("cats"));
        }
        // With Framed Picture collected, this check and the two before it together add three
        // activities to each list.
        if (objHandler.collectedObjectsName.Contains("Framed Picture"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("fly fishing")); activityNum2DD.options.Add(new Dropdown.OptionData("fly fishing"));
        }
        if (objHandler.collectedObjectsName.Contains("Books"))
        {
            // Books adds three activities at once. Update follows these activity phrases with
            // fixed text of its own.
            activityNum1DD.options.Add(new Dropdown.OptionData("ice-cream churning ")); activityNum2DD.options.Add(new Dropdown.OptionData("ice-cream churning "));
            activityNum1DD.options.Add(new Dropdown.OptionData("ludicrous literature ")); activityNum2DD.options.Add(new Dropdown.OptionData("ludicrous literature "));
            activityNum1DD.options.Add(new Dropdown.OptionData("artificial intelligence")); activityNum2DD.options.Add(new Dropdown.OptionData("artificial intelligence"));
        }
        if (objHandler.collectedObjectsName.Contains("Red Stapler"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("stealing red staplers")); activityNum2DD.options.Add(new Dropdown.OptionData("stealing red staplers"));
        }
        if (objHandler.collectedObjectsName.Contains("Sticky Notes"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("writing sticky notes")); activityNum2DD.options.Add(new Dropdown.OptionData("writing sticky notes"));
        }
        if (objHandler.collectedObjectsName.Contains("Phone"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("making phone calls")); activityNum2DD.options.Add(new Dropdown.OptionData("making phone calls"));
        }
        
        if (objHandler.collectedObjectsName.Contains("Scratch Marks"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("howling at the moon")); activityNum2DD.options.Add(new Dropdown.OptionData("howling at the moon"));
        }
        if (objHandler.collectedObjectsName.Contains("Red Stapler") || objHandler.collectedObjectsName.Contains("Sticky Notes"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("bright colours")); activityNum2DD.options.Add(new Dropdown.OptionData("bright colours"));
        }
        // With both Books and Monitor collected, "artificial intelligence" appears twice in each
        // activity list, once from each check.
        if (objHandler.collectedObjectsName.Contains("Monitor"))
        {
            activityNum1DD.options.Add(new Dropdown.OptionData("artificial intelligence")); activityNum2DD.options.Add(new Dropdown.OptionData("artificial intelligence"));
        }

        // Lifestyle options fill the sentence "Everyone called [NAME] the office ___.", so each is
        // a single noun or adjective with no punctuation.
        if (objHandler.collectedObjectsName.Contains("Scratch Marks"))
        {
            lifestyleAdjectiveDD.options.Add(new Dropdown.OptionData("werewolf"));
        }
        if (objHandler.collectedObjectsName.Contains("Red Stapler"))
        {
            lifestyleAdjectiveDD.options.Add(new Dropdown.OptionData("kleptomaniac"));
        }
        if (objHandler.collectedObjectsName.Contains("Case File"))
        {
            lifestyleAdjectiveDD.options.Add(new Dropdown.OptionData("snoop"));
        }
        if (objHandler.collectedObjectsName.Contains("Airvent"))
        {
            lifestyleAdjectiveDD.options.Add(new Dropdown.OptionData("vandal"));
        }
        if (objHandler.collectedObjectsName.Contains("Broken Mug") || objHandler.collectedObjectsName.Contains("Overturned Bin") || objHandler.collectedObjectsName.Contains("Floor Lamp"))
        {
            lifestyleAdjectiveDD.options.Add(new Dropdown.OptionData("kluts"));
        }

        // Each job task phrase starts with a space because Update places it directly after the
        // name. For example, "During her time at ..., [NAME] stapled documents. She is likely to
        // have ...".
        if (objHandler.collectedObjectsName.Contains("Books") || objHandler.collectedObjectsName.Contains("Monitor"))
        {
            jobTaskDD.options.Add(new Dropdown.OptionData(" made groundbreaking discoveries in the field of artificial intelligence"));
        }
        // This check tests the same four objects as the leave-method check below it, so collecting
        // any of them unlocks matching options in both dropdowns.
        if (objHandler.collectedObjectsName.Contains("Boots") || objHandler.collectedObjectsName.Contains("Drawer Chicken") || objHandler.collectedObjectsName.Contains("Case File") || objHandler.collectedObjectsName.Contains("Letter to Management"))
        {
            jobTaskDD.options.Add(new Dropdown.OptionData(" uncovered the truth about Project “Lickin’ Good”"));
        }
        if (objHandler.collectedObjectsName.Contains("Sticky Notes"))
        {
            jobTaskDD.options.Add(new Dropdown.OptionData(" wrote sticky notes if sticky notes"));
        }
        if (objHandler.collectedObjectsName.Contains("Red Stapler"))
        {
            jobTaskDD.options.Add(new Dropdown.OptionData(" stapled documents"));
        }
        

        if (objHandler.collectedObjectsName.Contains("Boots") || objHandler.collectedObjectsName.Contains("Drawer Chicken") || objHandler.collectedObjectsName.Contains("Case File") || objHandler.collectedObjectsName.Contains("Letter to Management"))
        {
            // Leave-method phrases end with their own full stop, because Update adds only line
            // breaks after this slot.
            leaveMethodDD.options.Add(new Dropdown.OptionData("been taken hostage by Parasol Corp. in attempts to cover up gross malpractice."));
        }
        if (objHandler.collectedObjectsName.Contains("Plane Ticket"))
        {
            leaveMethodDD.options.Add(new Dropdown.OptionData("absconded to Venice, Italy in an attempt to “find herself”."));
        }
        // Any one of five objects unlocks this single option, and collecting more of them does not
        // repeat it.
        if (objHandler.collectedObjectsName.Contains("Overturned Bin")  || objHandler.collectedObjectsName.Contains("Phone") || objHandler.collectedObjectsName.Contains("Ice-cream Cone Plushie") ||objHandler.collectedObjectsName.Contains("Books") || objHandler.collectedObjectsName.Contains("Cookies"))
        {
            leaveMethodDD.options.Add(new Dropdown.OptionData("gone into a sugar induced coma following the ingestion of numerous banned food items."));
        }
        // Door is the only object that unlocks this option, and it adds nothing to any other
        // dropdown.
        if (objHandler.collectedObjectsName.Contains("Door"))
        {
            leaveMethodDD.options.Add(new Dropdown.OptionData("accidentally teleported to the Delta Dimension."));
        }        

        // The recommendation options are added unconditionally. Each ends with its own full stop,
        // because the report ends right after this slot.
        recommendationDD.options.Add(new Dropdown.OptionData("quarantined."));
        recommendationDD.options.Add(new Dropdown.OptionData("considered a crime scene."));
        recommendationDD.options.Add(new Dropdown.OptionData("incinerated immediately."));
    }
}
