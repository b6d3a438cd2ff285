/*
 * Every entry is a parameterless static method that returns one string literal and keeps no state,
 * so calls can come in any order. Because C# interns literals, repeated calls to one method return
 * the same string instance. ScriptBridge takes from here the file names of the where-used set, the
 * name of the work root and the separators it builds its result strings from, so editing one of
 * those values changes what it reads, copies or returns. The HTML fragments carry the element ids
 * and class names that ScriptableBrowser looks elements up by, and many entries only work as a
 * pair, such as a tag and the entry that closes it, or a format string and the arguments given to
 * it.
 */
namespace App.Text
{
    /// <summary>
    /// The texts of the program: names, messages, file names, and the lines that the pages are
    /// joined from. One number can serve several callers, so a value must suit all of them.
    /// </summary>
    public static class StringTable
    {
        public static string GetText0() { return "Transfer.xml"; }
        public static string GetText1() { return ""; }
        /// <summary>
        /// The thirteen entries from GetText2 to GetText14 are the Roman numeral symbols ordered by
        /// value from 1000 down to 1, with the subtractive pairs CM, CD, XC, XL, IX and IV placed
        /// before the single letter they precede. A conversion that walks them in this order and
        /// takes each symbol as often as it fits turns 944 into CM, XL, IV, that is CMXLIV;
        /// swapping two entries would break that walk.
        /// </summary>
        public static string GetText2() { return "M"; }
        public static string GetText3() { return "CM"; }
        public static string GetText4() { return "D"; }
        public static string GetText5() { return "CD"; }
        public static string GetText6() { return "C"; }
        public static string GetText7() { return "XC"; }
        public static string GetText8() { return "L"; }
        public static string GetText9() { return "XL"; }
        public static string GetText10() { return "X"; }
        public static string GetText11() { return "IX"; }
        public static string GetText12() { return "V"; }
        public static string GetText13() { return "IV"; }
        public static string GetText14() { return "I"; }
        /// <summary>
        /// The wildcard pattern matches "compare-", then any text, then ".txt". A name made of
        /// GetText16 without its leading backslash, some text, GetText17, more text and GetText18
        /// matches it; for example compare-1-a.txt. If the prefix or extension changes here, it has
        /// to change in GetText16 or GetText18 as well, or files that were written can no longer be
        /// found by the pattern.
        /// </summary>
        public static string GetText15() { return "compare-*.txt"; }
        /// <summary>
        /// The leading backslash lets the text be appended directly to a folder path, so "C:\work"
        /// becomes "C:\work\compare-" before the rest of the file name is added.
        /// </summary>
        public static string GetText16() { return "\\compare-"; }
        public static string GetText17() { return "-"; }
        public static string GetText18() { return ".txt"; }
        public static string GetText19() { return "No unique work file could be created."; }
        /// <summary>
        /// GetText20 and GetText21 quote two paths for one command line: GetText20, the first path,
        /// GetText21, the second path and GetText20 again give "C:\a b\x.txt" "C:\y.txt". The
        /// quotes keep a space inside a path from splitting it into two arguments. A path that
        /// itself holds a double quote would end its argument early.
        /// </summary>
        public static string GetText20() { return "\""; }
        public static string GetText21() { return "\" \""; }
        public static string GetText22() { return "label1"; }
        public static string GetText23() { return "This version was saved in an older format."; }
        public static string GetText24() { return "label2"; }
        /// <summary>
        /// ScriptBridge.ReimportFolder names the target of a re-import by adding a hyphen and
        /// CurrentFormat to the version name, so version v3 of a project goes to the folder v3-1501
        /// under that project's data folder.
        /// </summary>
        public static string GetText25() { return "It is imported again for the project:"; }
        public static string GetText26() { return "richTextBox1"; }
        public static string GetText27() { return "button1"; }
        public static string GetText28() { return "OK"; }
        public static string GetText29() { return "Segoe UI"; }
        public static string GetText30() { return "CBox"; }
        public static string GetText31() { return "Older format"; }
        public static string GetText32() { return "showRecord"; }
        public static string GetText33() { return "compareBoth"; }
        public static string GetText34() { return "comparePicked"; }
        public static string GetText35() { return "toolNote"; }
        /// <summary>
        /// ScriptBridge.LoadRecords appends this single backslash to a version folder to form
        /// ObjectIndex.BasePath, so "C:\data\p\v" becomes "C:\data\p\v\" and the base path always
        /// ends in a separator.
        /// </summary>
        public static string GetText36() { return "\\"; }
        public static string GetText37() { return "versionBlock"; }
        public static string GetText38() { return "pickHint"; }
        public static string GetText39() { return "compareBothBox"; }
        public static string GetText40() { return "comparePickedBox"; }
        public static string GetText41() { return "pickSecond"; }
        public static string GetText42() { return "<!DOCTYPE html>"; }
        public static string GetText43() { return "<html>"; }
        public static string GetText44() { return "<head>"; }
        /// <summary>
        /// The WebBrowser control renders in an older Internet Explorer document mode by default;
        /// this meta tag asks the engine for its newest mode, which the page's CSS and the
        /// window.getSelection branch of the script in GetText603 depend on. Internet Explorer
        /// honours it only near the top of the head, before style and script elements.
        /// </summary>
        public static string GetText45() { return "<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />"; }
        public static string GetText46() { return "<style type=\"text/css\">"; }
        /// <summary>
        /// The universal selector gives every element the same font family and size, which also
        /// flattens the default heading sizes; GetText49 and GetText177 set the h1 size again. The
        /// .close rule floats the Close buttons of the panels to the right edge of the panel's
        /// first line.
        /// </summary>
        public static string GetText47() { return "* { font-family: Segoe UI, Tahoma, sans-serif; font-size: 9pt; } .row, .field, .section { margin: 6px 0; } .close { float: right; }"; }
        public static string GetText48() { return " "; }
        public static string GetText49() { return "h1 { font-size: 13pt; font-weight: normal; color: #1f4e79; margin: 0 0 8px 0; }"; }
        public static string GetText50() { return "hr { border: 0; border-top: 1px solid #c0c0c0; height: 1px; }"; }
        public static string GetText51() { return ".hint { color: #606060; }"; }
        public static string GetText52() { return "a { color: #1f4e79; cursor: pointer; }"; }
        public static string GetText53() { return "#versionList div { cursor: pointer; margin: 1px 0; }"; }
        public static string GetText54() { return "#versionList span { padding: 1px 6px; }"; }
        public static string GetText55() { return "#versionBox { border: 1px solid #c0c0c0; padding: 4px; max-width: 300px; }"; }
        public static string GetText56() { return "#toolNote { margin-top: 10px; }"; }
        public static string GetText57() { return "body"; }
        public static string GetText58() { return "{"; }
        /// <summary>
        /// A composite format string for String.Format with three arguments for red, green and
        /// blue: 240, 240 and 240 give "background-color: rgb(240, 240, 240);". Fewer than three
        /// arguments make String.Format throw a FormatException. The braces of the CSS rule itself
        /// live in GetText58 and GetText69, which keeps them out of this format string, where a
        /// literal brace would have to be written doubled.
        /// </summary>
        public static string GetText59() { return "background-color: rgb({0}, {1}, {2});"; }
        public static string GetText60() { return "margin: 0;"; }
        public static string GetText61() { return "padding: 12px;"; }
        public static string GetText62() { return "color: #000000;"; }
        public static string GetText63() { return "overflow: auto;"; }
        public static string GetText64() { return "cursor: default;"; }
        public static string GetText65() { return "line-height: 150%;"; }
        public static string GetText66() { return "border: 0;"; }
        public static string GetText67() { return "text-align: left;"; }
        public static string GetText68() { return "padding-top: 4px;"; }
        /// <summary>
        /// A lone closing brace; each rule started with a selector entry such as GetText57,
        /// GetText70 or GetText176 and an opening brace needs one after its declarations, or every
        /// later rule is read as part of the unclosed one.
        /// </summary>
        public static string GetText69() { return "}"; }
        public static string GetText70() { return "button"; }
        public static string GetText71() { return "cursor: pointer;"; }
        public static string GetText72() { return "color: #ffffff;"; }
        public static string GetText73() { return "padding: 3px 12px;"; }
        public static string GetText74() { return "background-color: #2e75b6;"; }
        public static string GetText75() { return "border: 0;"; }
        public static string GetText76() { return "margin: 2px 4px 2px 0;"; }
        public static string GetText77() { return "font-size: 9pt;"; }
        public static string GetText78() { return "button:hover"; }
        public static string GetText79() { return "text-decoration: underline;"; }
        public static string GetText80() { return "opacity: 0.85;"; }
        public static string GetText81() { return "</style>"; }
        public static string GetText82() { return "</head>"; }
        public static string GetText83() { return "<body>"; }
        public static string GetText84() { return "<h1>Compare a record</h1>"; }
        public static string GetText85() { return "<hr />"; }
        public static string GetText86() { return "<div class=\"hint\">Pick two versions that hold the record to compare its lines in the text comparison tool.</div>"; }
        public static string GetText87() { return "<div class=\"row\">"; }
        public static string GetText88() { return "<span class=\"hint\">Record: </span>"; }
        /// <summary>
        /// The id showRecord equals GetText32. ScriptableBrowser.SubscribeClick attaches its
        /// handler to the element found by id without checking for null, so if the two texts differ
        /// it throws a NullReferenceException instead of silently doing nothing.
        /// </summary>
        public static string GetText89() { return "<a id=\"showRecord\" href=\"#\">"; }
        public static string GetText90() { return "-"; }
        public static string GetText91() { return "</a>"; }
        public static string GetText92() { return "<div class=\"hint\">"; }
        public static string GetText93() { return "Click the record to show its lines."; }
        public static string GetText94() { return "</div>"; }
        public static string GetText95() { return "</div>"; }
        /// <summary>
        /// The id versionBlock equals GetText37; the div is left open here and a later closing tag
        /// has to end it, or the rest of the page nests inside the block and hiding the block hides
        /// that content too.
        /// </summary>
        public static string GetText96() { return "<div id=\"versionBlock\">"; }
        public static string GetText97() { return "<div class=\"row\">"; }
        /// <summary>
        /// The ids versionBox and versionList equal GetText114 and GetText115. The list starts with
        /// a hint div, and the selector in GetText53 applies to every div inside versionList, so
        /// the hint takes the pointer cursor and margins as well as the entries.
        /// </summary>
        public static string GetText98() { return "<div id=\"versionBox\"><div id=\"versionList\"><div class=\"hint\">Versions that hold the record:</div></div></div>"; }
        public static string GetText99() { return "</div>"; }
        public static string GetText100() { return "<div id=\"pickHint\">"; }
        public static string GetText101() { return "Click two versions in the list"; }
        public static string GetText102() { return "to pick them."; }
        /// <summary>
        /// The boxes compareBothBox and comparePickedBox, named by GetText39 and GetText40, each
        /// wrap one button whose id is GetText33 or GetText34. Hiding a box with
        /// ScriptableBrowser.HideElement hides its button with it, because an element with display
        /// none hides all its descendants.
        /// </summary>
        public static string GetText103() { return "<div id=\"compareBothBox\">"; }
        public static string GetText104() { return "<button id=\"compareBoth\" type=\"button\">Compare the two versions</button>"; }
        public static string GetText105() { return "<div id=\"comparePickedBox\">"; }
        public static string GetText106() { return "<button id=\"comparePicked\" type=\"button\">Compare the picked versions</button>"; }
        public static string GetText107() { return "<div id=\"pickSecond\">"; }
        public static string GetText108() { return "Pick a second version."; }
        public static string GetText109() { return "<div id=\"toolNote\" class=\"hint\">"; }
        public static string GetText110() { return "The lines open in the text comparison tool that is set in the options."; }
        public static string GetText111() { return "</body>"; }
        public static string GetText112() { return "</html>"; }
        public static string GetText113() { return "The compare page could not be built."; }
        public static string GetText114() { return "versionBox"; }
        public static string GetText115() { return "versionList"; }
        public static string GetText116() { return "div"; }
        public static string GetText117() { return "span"; }
        public static string GetText118() { return "removeChild"; }
        /// <summary>
        /// Two inline style values that differ in background and text colour: GetText119 is a fixed
        /// blue with white text, GetText120 a String.Format template whose three arguments give the
        /// background, so 255, 255 and 255 give white with black text.
        /// </summary>
        public static string GetText119() { return "background-color: #2e75b6; color: #ffffff;"; }
        public static string GetText120() { return "background-color: rgb({0}, {1}, {2}); color: #000000;"; }
        /// <summary>
        /// ScriptBridge.FindVersions joins the names of the matching versions with this bar, so
        /// versions a and b give "a|b" and no match gives an empty string. ScriptBridge.CheckName
        /// refuses names holding a bar and the names from NewVersionFolder hold only digits and a
        /// hyphen, so splitting the result at bars gives the version names back.
        /// </summary>
        public static string GetText121() { return "|"; }
        /// <summary>
        /// The id strings from GetText122 to GetText174 equal the id attributes written by
        /// GetText192 to GetText271. ScriptableBrowser finds elements only by id; when an id is
        /// missing its getters return null, or false for a checkbox, and its setters do nothing, so
        /// a misspelled id mostly fails without an error, except in SubscribeClick and in the focus
        /// step of SelectItem, which throw.
        /// </summary>
        public static string GetText122() { return "fontPoints"; }
        public static string GetText123() { return "Round"; }
        public static string GetText124() { return "Parse"; }
        public static string GetText125() { return "checkUpdates"; }
        public static string GetText126() { return "fontName"; }
        public static string GetText127() { return "skipDetection"; }
        public static string GetText128() { return "dataFolder"; }
        public static string GetText129() { return "ProjectData"; }
        public static string GetText130() { return "folderNotCreated"; }
        public static string GetText131() { return "folderTooLong"; }
        public static string GetText132() { return "Choose the text comparison tool"; }
        public static string GetText133() { return "exe"; }
        /// <summary>
        /// File dialog filters are description and pattern pairs separated by bars; an odd number
        /// of parts makes OpenFileDialog.Filter throw an ArgumentException. The first pair here is
        /// the one selected when FilterIndex keeps its default of 1, so programs are listed before
        /// all files.
        /// </summary>
        public static string GetText134() { return "Programs (*.exe)|*.exe|All files (*.*)|*.*"; }
        public static string GetText135() { return "toolPath"; }
        public static string GetText136() { return "toolMissing"; }
        public static string GetText137() { return "markerStart"; }
        public static string GetText138() { return "markerEnd"; }
        public static string GetText139() { return "showOverview"; }
        public static string GetText140() { return "showDetails"; }
        public static string GetText141() { return "editFolder"; }
        public static string GetText142() { return "editLicense"; }
        public static string GetText143() { return "editTool"; }
        public static string GetText144() { return "editMarkers"; }
        public static string GetText145() { return "showHelp"; }
        public static string GetText146() { return "chooseFont"; }
        public static string GetText147() { return "browseFolder"; }
        public static string GetText148() { return "applyFolder"; }
        public static string GetText149() { return "closeFolder"; }
        public static string GetText150() { return "applyLicense"; }
        public static string GetText151() { return "closeLicense"; }
        public static string GetText152() { return "linkHome"; }
        public static string GetText153() { return "https://www.example.com/"; }
        public static string GetText154() { return "linkHelp"; }
        public static string GetText155() { return "https://www.example.com/help"; }
        public static string GetText156() { return "linkLicense"; }
        public static string GetText157() { return "https://www.example.com/licence"; }
        public static string GetText158() { return "browseTool"; }
        public static string GetText159() { return "applyTool"; }
        public static string GetText160() { return "closeTool"; }
        public static string GetText161() { return "applyMarkers"; }
        public static string GetText162() { return "closeMarkers"; }
        public static string GetText163() { return "overview"; }
        public static string GetText164() { return "help"; }
        public static string GetText165() { return "details"; }
        public static string GetText166() { return "folderPanel"; }
        public static string GetText167() { return "licenseKey"; }
        public static string GetText168() { return "licensePanel"; }
        public static string GetText169() { return "toolPanel"; }
        public static string GetText170() { return "markerPanel"; }
        public static string GetText171() { return "licenseApplyBox"; }
        public static string GetText172() { return "licenseBusy"; }
        public static string GetText173() { return "licenseMessage"; }
        public static string GetText174() { return "licenseError"; }
        public static string GetText175() { return "The web page could not be opened."; }
        public static string GetText176() { return "h1"; }
        public static string GetText177() { return "font-size: 13pt;"; }
        public static string GetText178() { return "font-weight: normal;"; }
        public static string GetText179() { return "color: #1f4e79;"; }
        public static string GetText180() { return "margin-top: 0;"; }
        public static string GetText181() { return "margin-bottom: 8px;"; }
        public static string GetText182() { return "padding: 0;"; }
        public static string GetText183() { return "text-align: left;"; }
        public static string GetText184() { return "h2"; }
        public static string GetText185() { return "font-size: 10pt;"; }
        public static string GetText186() { return "padding-bottom: 48px;"; }
        public static string GetText187() { return ".hint"; }
        public static string GetText188() { return "color: #606060;"; }
        public static string GetText189() { return ".message"; }
        public static string GetText190() { return "color: #c00000;"; }
        public static string GetText191() { return "a"; }
        public static string GetText192() { return "<div class=\"row\"><a id=\"showOverview\" href=\"#\">Overview</a> | <a id=\"showDetails\" href=\"#\">Details</a> | <a id=\"showHelp\" href=\"#\">Help</a></div>"; }
        public static string GetText193() { return "&nbsp;"; }
        /// <summary>
        /// The overview panel has no inline display style while the other panels of the options
        /// page, in GetText199, GetText210, GetText223, GetText234, GetText250 and GetText266,
        /// start with display none, so the markup as written opens exactly one panel, which is also
        /// what ScriptableBrowser.SelectItem keeps: at most one open panel.
        /// </summary>
        public static string GetText194() { return "<div id=\"overview\" class=\"panel\">"; }
        public static string GetText195() { return "<h1>Options</h1>"; }
        public static string GetText196() { return "<div class=\"row\"><a id=\"editFolder\" href=\"#\">Change the data folder</a></div>"; }
        public static string GetText197() { return "<div class=\"row\"><a id=\"editLicense\" href=\"#\">Enter the licence key</a> | <a id=\"editTool\" href=\"#\">Choose the text comparison tool</a> | <a id=\"editMarkers\" href=\"#\">Set the comment markers</a></div>"; }
        public static string GetText198() { return "</div>"; }
        /// <summary>
        /// The Close button carries the class close, not panel. ScriptableBrowser.SelectItem
        /// compares the whole class name with "panel", so an element given a second class, such as
        /// "panel wide", would fall out of its loop and no longer be opened or closed by it.
        /// </summary>
        public static string GetText199() { return "<div id=\"folderPanel\" class=\"panel\" style=\"display: none\"><button id=\"closeFolder\" type=\"button\" class=\"close\">Close</button>"; }
        public static string GetText200() { return "<div class=\"field\">"; }
        public static string GetText201() { return "<div class=\"label\">"; }
        public static string GetText202() { return "<h2>Data folder</h2>"; }
        public static string GetText203() { return "</div>"; }
        public static string GetText204() { return "<div class=\"hint\">Projects and their versions are kept in this folder.</div>"; }
        /// <summary>
        /// Both messages start hidden by an inline display none. ScriptableBrowser.ShowElement sets
        /// the display to an empty string, which drops that inline value, so the div shows as a
        /// block again. The outer div opened first is left open for a later entry to close.
        /// </summary>
        public static string GetText205() { return "<div><div id=\"folderNotCreated\" class=\"message\" style=\"display: none\">The folder could not be created.</div><div id=\"folderTooLong\" class=\"message\" style=\"display: none\">The path of the folder is longer than 180 characters.</div>"; }
        public static string GetText206() { return "<div class=\"row\">"; }
        public static string GetText207() { return "<input id=\"dataFolder\" type=\"text\" size=\"60\" />"; }
        public static string GetText208() { return "<div class=\"row\">"; }
        public static string GetText209() { return "<button id=\"browseFolder\" type=\"button\">Browse...</button><button id=\"applyFolder\" type=\"button\">Apply</button></div>"; }
        public static string GetText210() { return "<div id=\"licensePanel\" class=\"panel\" style=\"display: none\"><button id=\"closeLicense\" type=\"button\" class=\"close\">Close</button>"; }
        public static string GetText211() { return "<h2>Licence key</h2>"; }
        public static string GetText212() { return "<div class=\"hint\">The key is checked with the licence service.</div>"; }
        public static string GetText213() { return "<div class=\"row\">"; }
        public static string GetText214() { return "<input id=\"licenseKey\" type=\"text\" size=\"50\" />"; }
        public static string GetText215() { return "<span id=\"licenseBusy\" class=\"hint\" style=\"display: none\">Checking the key...</span>"; }
        public static string GetText216() { return "<div id=\"licenseApplyBox\">"; }
        public static string GetText217() { return "<button id=\"applyLicense\" type=\"button\">Apply</button>"; }
        public static string GetText218() { return "</div>"; }
        /// <summary>
        /// The fragment opens two divs and the span licenseError, named by GetText174; GetText220
        /// closes the span and the two divs must be closed later. ScriptableBrowser.SetInnerText
        /// writes plain text, so a message holding a less-than sign shows as written instead of
        /// being read as markup.
        /// </summary>
        public static string GetText219() { return "<div id=\"licenseMessage\" class=\"message\" style=\"display: none\"><div><span id=\"licenseError\">"; }
        public static string GetText220() { return "</span>"; }
        public static string GetText221() { return "<div class=\"hint\">"; }
        public static string GetText222() { return "Without a valid key, versions can't be compared."; }
        public static string GetText223() { return "<div id=\"toolPanel\" class=\"panel\" style=\"display: none\"><button id=\"closeTool\" type=\"button\" class=\"close\">Close</button>"; }
        public static string GetText224() { return "<h2>Text comparison tool</h2>"; }
        public static string GetText225() { return "<div class=\"hint\">Any program that takes the paths of two files, such as diff or meld."; }
        public static string GetText226() { return "<div class=\"row\">"; }
        public static string GetText227() { return "<input id=\"toolPath\" type=\"text\" size=\"60\" />"; }
        public static string GetText228() { return "<button id=\"browseTool\" type=\"button\">Browse...</button>"; }
        public static string GetText229() { return "<button id=\"applyTool\" type=\"button\">Apply</button>"; }
        public static string GetText230() { return "<span id=\"toolMissing\" class=\"message\" style=\"display: none\">"; }
        public static string GetText231() { return "The program was not found."; }
        public static string GetText232() { return "</span>"; }
        public static string GetText233() { return "</div>"; }
        public static string GetText234() { return "<div id=\"markerPanel\" class=\"panel\" style=\"display: none\"><button id=\"closeMarkers\" type=\"button\" class=\"close\">Close</button>"; }
        public static string GetText235() { return "<h2>Comment markers</h2>"; }
        public static string GetText236() { return "<div class=\"hint\">A marked section starts on a line that holds the start markers and ends on a line that holds the end markers, in that order.</div>"; }
        public static string GetText237() { return "<div class=\"hint\">Separate the markers of one line with *. The text between the markers names the section.</div>"; }
        public static string GetText238() { return "<div class=\"fields\">"; }
        public static string GetText239() { return "<div class=\"hint\">"; }
        public static string GetText240() { return "Example: start //begin*:, end //end*:"; }
        public static string GetText241() { return "</div>"; }
        public static string GetText242() { return "<div class=\"label\">Start markers</div>"; }
        public static string GetText243() { return "<span><input id=\"markerStart\" type=\"text\" size=\"30\" />"; }
        public static string GetText244() { return "</span>"; }
        public static string GetText245() { return "<div class=\"field\">"; }
        public static string GetText246() { return "<div class=\"label\">End markers</div>"; }
        public static string GetText247() { return "<span><input id=\"markerEnd\" type=\"text\" size=\"30\" /></span>"; }
        public static string GetText248() { return "</div>"; }
        public static string GetText249() { return "<div class=\"row\"><button id=\"applyMarkers\" type=\"button\">Apply</button>"; }
        public static string GetText250() { return "<div id=\"details\" class=\"panel\" style=\"display: none\">"; }
        public static string GetText251() { return "<h2>Details</h2>"; }
        public static string GetText252() { return "<div class=\"field\">"; }
        public static string GetText253() { return "<div class=\"label\">Font of the summary page</div>"; }
        public static string GetText254() { return "<span id=\"fontName\"></span>"; }
        public static string GetText255() { return "<button id=\"chooseFont\" type=\"button\">Choose...</button>"; }
        public static string GetText256() { return "</div>"; }
        public static string GetText257() { return "<div class=\"field\">"; }
        public static string GetText258() { return "<div class=\"label\">Show the export without looking for the development environment</div>"; }
        /// <summary>
        /// ScriptableBrowser.GetChecked returns false both for an unchecked box and when no element
        /// has the id skipDetection, so the two cases look the same to the caller.
        /// </summary>
        public static string GetText259() { return "<span><input id=\"skipDetection\" type=\"checkbox\" /></span></div>"; }
        public static string GetText260() { return "<div class=\"label\">Font size in points</div>"; }
        /// <summary>
        /// ScriptableBrowser.GetDomValue returns the input's value as a string, or null when the id
        /// fontPoints is not on the page, so a caller that needs a number must parse the text and
        /// handle null and non-numeric input itself.
        /// </summary>
        public static string GetText261() { return "<span><input id=\"fontPoints\" type=\"text\" size=\"4\" />"; }
        public static string GetText262() { return "<div class=\"label\">Look for updates at start</div>"; }
        public static string GetText263() { return "<span><input id=\"checkUpdates\" type=\"checkbox\" />"; }
        public static string GetText264() { return "<div class=\"hint\">"; }
        public static string GetText265() { return "The options are saved when the window closes."; }
        public static string GetText266() { return "<div id=\"help\" class=\"panel\" style=\"display: none\">"; }
        public static string GetText267() { return "<h2>Help</h2>"; }
        public static string GetText268() { return "<div class=\"row\"><a id=\"linkHome\" href=\"#\">Web site</a></div>"; }
        public static string GetText269() { return "<div class=\"row\"><a id=\"linkHelp\" href=\"#\">Help on the web</a></div>"; }
        public static string GetText270() { return "<div class=\"row\"><a id=\"linkLicense\" href=\"#\">Licence terms</a></div>"; }
        public static string GetText271() { return "<div class=\"hint\">The links open in the web browser.</div>"; }
        public static string GetText272() { return "The options page could not be built."; }
        public static string GetText273() { return "MM"; }
        public static string GetText274() { return "compareControls"; }
        public static string GetText275() { return "compareNote"; }
        public static string GetText276() { return "Working..."; }
        public static string GetText277() { return "Comparing the records..."; }
        public static string GetText278() { return "Reading the records..."; }
        public static string GetText279() { return "Loading the lines..."; }
        public static string GetText280() { return "Writing the work files..."; }
        public static string GetText281() { return "Opening the text comparison tool..."; }
        /// <summary>
        /// The ids compareStatus, compareProgress and compareEntry equal the id attributes written
        /// by GetText477, GetText476 and GetText455, and the start box ids that follow match
        /// GetText337, GetText338, GetText342 and GetText350, so lookups by these names find the
        /// elements of the projects and welcome pages.
        /// </summary>
        public static string GetText282() { return "compareStatus"; }
        public static string GetText283() { return "compareProgress"; }
        public static string GetText284() { return "compareEntry"; }
        public static string GetText285() { return "showStartBox"; }
        public static string GetText286() { return "hideStartBox"; }
        public static string GetText287() { return "startLink"; }
        public static string GetText288() { return "startBox"; }
        public static string GetText289() { return "stepFolder"; }
        public static string GetText290() { return "stepProject"; }
        public static string GetText291() { return "stepVersion"; }
        public static string GetText292() { return "stepCompare"; }
        /// <summary>
        /// The class names done and open match the selectors li.done and li.open in GetText318 and
        /// GetText323. ScriptableBrowser.SetClassName replaces the whole class attribute, so
        /// setting done on the step stepFolder turns it green and struck through; each step in
        /// GetText345 to GetText348 starts as open.
        /// </summary>
        public static string GetText293() { return "done"; }
        public static string GetText294() { return "open"; }
        /// <summary>
        /// The id selector matches the element with id startBox, named by GetText288 and written by
        /// GetText342; the declarations that follow up to GetText302 form its rule once braces are
        /// added around them.
        /// </summary>
        public static string GetText295() { return "#startBox"; }
        public static string GetText296() { return "border: 1px solid #b0b0b0;"; }
        public static string GetText297() { return "background-color: #ffffff;"; }
        public static string GetText298() { return "padding: 6px 12px;"; }
        public static string GetText299() { return "width: 90%;"; }
        public static string GetText300() { return "margin-top: 10px;"; }
        public static string GetText301() { return "margin-bottom: 10px;"; }
        public static string GetText302() { return "max-width: 560px;"; }
        public static string GetText303() { return "ul { margin: 6px 0 6px 20px; padding: 0; }"; }
        public static string GetText304() { return "input"; }
        public static string GetText305() { return "border: 1px solid #a0a0a0;"; }
        public static string GetText306() { return "padding: 2px;"; }
        public static string GetText307() { return "font-size: 9pt;"; }
        public static string GetText308() { return "margin: 2px 4px 2px 0;"; }
        /// <summary>
        /// A group selector that gives both ids, named by GetText354 and GetText355, the same
        /// padding and bold weight; a comma separates selectors that share one rule.
        /// </summary>
        public static string GetText309() { return "#sessionValid, #sessionError"; }
        public static string GetText310() { return "padding: 4px 0;"; }
        public static string GetText311() { return "font-weight: bold;"; }
        public static string GetText312() { return "#folderPanel"; }
        public static string GetText313() { return "border: 1px solid #b0b0b0;"; }
        public static string GetText314() { return "background-color: #ffffff;"; }
        public static string GetText315() { return "padding: 6px 12px;"; }
        public static string GetText316() { return "margin-bottom: 10px;"; }
        public static string GetText317() { return "max-width: 560px;"; }
        public static string GetText318() { return "li.done"; }
        public static string GetText319() { return "color: #2e7d32;"; }
        public static string GetText320() { return "list-style-type: disc;"; }
        public static string GetText321() { return "margin: 2px 0;"; }
        public static string GetText322() { return "text-decoration: line-through;"; }
        public static string GetText323() { return "li.open"; }
        public static string GetText324() { return "color: #000000;"; }
        public static string GetText325() { return "font-weight: bold;"; }
        public static string GetText326() { return "<h1>Welcome</h1>"; }
        /// <summary>
        /// This welcome page fragment uses the same id folderPanel as GetText199 on the options
        /// page. Document.GetElementById returns the first element with a given id, so if both
        /// fragments ever sat on one page the second could not be reached by id.
        /// </summary>
        public static string GetText327() { return "<div id=\"folderPanel\" class=\"panel\" style=\"display: none\">"; }
        public static string GetText328() { return "<div>Choose the folder that holds the projects. It is created when it does not exist.</div>"; }
        public static string GetText329() { return "<div class=\"hint\">Nothing else can be done before the data folder is set.</div>"; }
        public static string GetText330() { return "<div class=\"row\">"; }
        public static string GetText331() { return "<div id=\"folderNotCreated\" class=\"message\" style=\"display: none\">The folder could not be created.</div><div id=\"folderTooLong\" class=\"message\" style=\"display: none\">The path of the folder is longer than 180 characters.</div>"; }
        public static string GetText332() { return "<input id=\"dataFolder\" type=\"text\" size=\"60\" />"; }
        /// <summary>
        /// The span sessionErrorText, named by GetText356, is opened here and left for later
        /// entries to close. ScriptBridge.FetchResult hands back an empty error when the licence
        /// service accepted the key, the service's refusal when it did not, and "No licence key has
        /// been entered." when the stored key is blank.
        /// </summary>
        public static string GetText333() { return "<div id=\"sessionError\" class=\"message\" style=\"display: none\"><div>The licence is not valid: <span id=\"sessionErrorText\">"; }
        public static string GetText334() { return "<div id=\"sessionValid\" style=\"display: none\">"; }
        public static string GetText335() { return "<span class=\"hint\">Licence:</span>"; }
        public static string GetText336() { return "<span id=\"sessionText\"></span>"; }
        public static string GetText337() { return "<div id=\"startLink\">"; }
        public static string GetText338() { return "<a id=\"showStartBox\" href=\"#\">Getting started</a>"; }
        public static string GetText339() { return "<span class=\"hint\">shows the steps to a first comparison.</span>"; }
        public static string GetText340() { return "<div id=\"sessionLoaded\" class=\"hint\" style=\"display: none\">"; }
        public static string GetText341() { return "The licence is checked each time the program starts."; }
        public static string GetText342() { return "<div id=\"startBox\" style=\"display: none\">"; }
        public static string GetText343() { return "<h2>Getting started</h2>"; }
        public static string GetText344() { return "<ul>"; }
        public static string GetText345() { return "<li id=\"stepFolder\" class=\"open\">Choose the data folder.</li>"; }
        public static string GetText346() { return "<li id=\"stepProject\" class=\"open\">Add a project on the Projects tab.</li>"; }
        public static string GetText347() { return "<li id=\"stepVersion\" class=\"open\">Import a version of the project.</li>"; }
        public static string GetText348() { return "<li id=\"stepCompare\" class=\"open\">Import a second version to compare the two.</li>"; }
        public static string GetText349() { return "</ul>"; }
        public static string GetText350() { return "<a id=\"hideStartBox\" href=\"#\">Hide this list</a>"; }
        public static string GetText351() { return "The welcome page could not be built."; }
        /// <summary>
        /// The same text as GetText166, but a separate method, so changing the id on one page does
        /// not change what lookups through the other method search for.
        /// </summary>
        public static string GetText352() { return "folderPanel"; }
        public static string GetText353() { return "sessionText"; }
        public static string GetText354() { return "sessionValid"; }
        public static string GetText355() { return "sessionError"; }
        public static string GetText356() { return "sessionErrorText"; }
        /// <summary>
        /// The ids from GetText357 to GetText405 and from GetText480 to GetText487 equal the id
        /// attributes written by the projects page fragments from GetText411 to GetText478, which
        /// ScriptableBrowser needs to find the buttons, inputs and message boxes.
        /// </summary>
        public static string GetText357() { return "cancelCompare"; }
        public static string GetText358() { return "openAdd"; }
        public static string GetText359() { return "openRename"; }
        public static string GetText360() { return "importArchive"; }
        public static string GetText361() { return "exportVersion"; }
        public static string GetText362() { return "openRemove"; }
        public static string GetText363() { return "removeVersion"; }
        public static string GetText364() { return "toggleVersions"; }
        public static string GetText365() { return "enterCompare"; }
        public static string GetText366() { return "addApply"; }
        public static string GetText367() { return "addClose"; }
        public static string GetText368() { return "renameApply"; }
        public static string GetText369() { return "renameClose"; }
        public static string GetText370() { return "confirmRemove"; }
        public static string GetText371() { return "closeRemove"; }
        public static string GetText372() { return "startCompare"; }
        public static string GetText373() { return "compareBack"; }
        public static string GetText374() { return "leaveCompare"; }
        public static string GetText375() { return ".zip"; }
        public static string GetText376() { return "The unpacked version is not complete."; }
        public static string GetText377() { return "The folder of the version could not be created."; }
        public static string GetText378() { return "importBox"; }
        public static string GetText379() { return "importError"; }
        public static string GetText380() { return "importMessage"; }
        public static string GetText381() { return "No archive was chosen."; }
        public static string GetText382() { return "The archive does not hold a complete where-used set."; }
        public static string GetText383() { return "exportBox"; }
        public static string GetText384() { return "exportError"; }
        public static string GetText385() { return "exportMessage"; }
        public static string GetText386() { return "The export wrote no archive."; }
        public static string GetText387() { return "addPanel"; }
        public static string GetText388() { return "newProject"; }
        public static string GetText389() { return "addButtons"; }
        public static string GetText390() { return "addError"; }
        public static string GetText391() { return "addMessage"; }
        public static string GetText392() { return "renamePanel"; }
        public static string GetText393() { return "renameProject"; }
        public static string GetText394() { return "renameButtons"; }
        public static string GetText395() { return "renameError"; }
        public static string GetText396() { return "renameMessage"; }
        public static string GetText397() { return "removeVersionBox"; }
        public static string GetText398() { return "removeVersionError"; }
        public static string GetText399() { return "removeVersionMessage"; }
        public static string GetText400() { return "removePanel"; }
        public static string GetText401() { return "removeConfirm"; }
        public static string GetText402() { return "confirmRemoveBox"; }
        public static string GetText403() { return "removeBusy"; }
        public static string GetText404() { return "removeError"; }
        public static string GetText405() { return "removeMessage"; }
        public static string GetText406() { return "No project is picked."; }
        public static string GetText407() { return "Trim"; }
        /// <summary>
        /// GetText463 asks the user to type this word and GetText466 adds that it is in capitals,
        /// so those texts have to change together with this one.
        /// </summary>
        public static string GetText408() { return "DELETE"; }
        /// <summary>
        /// The selector button.warn matches the buttons with class warn in GetText420, GetText460
        /// and GetText468. An element with a class is more specific than the plain button selector,
        /// so its red background wins over the blue of GetText74 wherever both apply.
        /// </summary>
        public static string GetText409() { return "button.warn"; }
        public static string GetText410() { return "background-color: #c00000;"; }
        public static string GetText411() { return "<div class=\"section\"><div class=\"notes\">"; }
        public static string GetText412() { return "<div id=\"projectsHint\" class=\"hint\">Pick a project on the left.</div>"; }
        public static string GetText413() { return "<div id=\"noProjects\" class=\"hint\" style=\"display: none\">There are no projects yet: add one below.</div>"; }
        public static string GetText414() { return "<div id=\"projectHint\" class=\"hint\">No project is picked.</div>"; }
        public static string GetText415() { return "<div id=\"noVersions\" class=\"hint\">The project has no versions yet: import one.</div>"; }
        public static string GetText416() { return "<div id=\"oneVersion\" class=\"hint\">Two versions are needed for a comparison.</div>"; }
        public static string GetText417() { return "<div id=\"versionHint\" class=\"hint\">Show the versions and pick one to remove it.</div>"; }
        /// <summary>
        /// The message box removeMessage has the class panel, so ScriptableBrowser.SelectItem
        /// treats it as a panel: opening any other panel, or calling it with a null panel, hides
        /// the message, and opening it through SelectItem closes every other panel. The same holds
        /// for addMessage, renameMessage, importMessage, exportMessage and removeVersionMessage.
        /// </summary>
        public static string GetText418() { return "<div id=\"removeMessage\" class=\"panel\" style=\"display: none\"><div class=\"message\">The project was not removed: <span id=\"removeError\">"; }
        public static string GetText419() { return "<div class=\"row\">"; }
        public static string GetText420() { return "<button id=\"openRemove\" type=\"button\" class=\"warn\">Remove the project</button>"; }
        public static string GetText421() { return "<div id=\"addUnavailable\" class=\"hint\">Projects can't be added now.</div>"; }
        public static string GetText422() { return "<div class=\"section\">"; }
        public static string GetText423() { return "<div id=\"addPanel\" class=\"panel\" style=\"display: none\">"; }
        public static string GetText424() { return "<h2>New project</h2>"; }
        public static string GetText425() { return "<div class=\"hint\">The name becomes the name of a folder in the data folder.</div>"; }
        public static string GetText426() { return "<div class=\"row\"><input id=\"newProject\" type=\"text\" size=\"40\" /></div>"; }
        public static string GetText427() { return "<div id=\"addButtons\" class=\"row\">"; }
        public static string GetText428() { return "<button id=\"addApply\" type=\"button\">Add</button><button id=\"addClose\" type=\"button\">Close</button>"; }
        public static string GetText429() { return "</div>"; }
        public static string GetText430() { return "<div id=\"addMessage\" class=\"panel\" style=\"display: none\"><div class=\"message\">The project was not added: <span id=\"addError\">"; }
        public static string GetText431() { return "<div class=\"row\">"; }
        public static string GetText432() { return "<button id=\"openAdd\" type=\"button\">Add a project</button>"; }
        public static string GetText433() { return "<div class=\"section\">"; }
        public static string GetText434() { return "<div id=\"renamePanel\" class=\"panel\" style=\"display: none\">"; }
        public static string GetText435() { return "<h2>Rename the project</h2>"; }
        public static string GetText436() { return "<div class=\"hint\">A project with the new name is added.</div>"; }
        public static string GetText437() { return "<div class=\"row\"><input id=\"renameProject\" type=\"text\" size=\"40\" /></div>"; }
        public static string GetText438() { return "<div id=\"renameButtons\" class=\"row\">"; }
        public static string GetText439() { return "<button id=\"renameApply\" type=\"button\">Rename</button><button id=\"renameClose\" type=\"button\">Close</button>"; }
        public static string GetText440() { return "</div>"; }
        public static string GetText441() { return "<div class=\"hint\">The versions stay with the old name.</div>"; }
        public static string GetText442() { return "<div id=\"renameMessage\" class=\"panel\" style=\"display: none\"><div class=\"message\">The project was not renamed: <span id=\"renameError\">"; }
        public static string GetText443() { return "<div class=\"row\">"; }
        public static string GetText444() { return "<button id=\"openRename\" type=\"button\">Rename the project</button>"; }
        public static string GetText445() { return "<div class=\"section\"><h2>Versions</h2>"; }
        public static string GetText446() { return "<div id=\"importMessage\" class=\"panel\" style=\"display: none\"><div class=\"message\"><span id=\"importError\">"; }
        public static string GetText447() { return "<div id=\"importBox\" class=\"row\">"; }
        public static string GetText448() { return "<button id=\"importArchive\" type=\"button\">Import a version from an archive</button>"; }
        public static string GetText449() { return "<div class=\"section\">"; }
        public static string GetText450() { return "<div class=\"hint\">A new version can also be exported from the development environment.</div>"; }
        public static string GetText451() { return "<div id=\"exportMessage\" class=\"panel\" style=\"display: none\"><div class=\"message\"><span id=\"exportError\">"; }
        public static string GetText452() { return "<div id=\"exportBox\" class=\"row\">"; }
        public static string GetText453() { return "<button id=\"exportVersion\" type=\"button\">Export a new version</button>"; }
        public static string GetText454() { return "<div class=\"row\">"; }
        public static string GetText455() { return "<button id=\"toggleVersions\" type=\"button\">Show or hide the versions</button><span id=\"compareEntry\"><button id=\"enterCompare\" type=\"button\">Compare two versions</button></span>"; }
        public static string GetText456() { return "<div class=\"section\">"; }
        public static string GetText457() { return "<div class=\"hint\">The version picked on the left is removed with its files.</div>"; }
        public static string GetText458() { return "<div id=\"removeVersionMessage\" class=\"panel\" style=\"display: none\"><div class=\"message\">The version was not removed: <span id=\"removeVersionError\">"; }
        public static string GetText459() { return "<div id=\"removeVersionBox\" class=\"row\">"; }
        public static string GetText460() { return "<button id=\"removeVersion\" type=\"button\" class=\"warn\">Remove the picked version</button>"; }
        public static string GetText461() { return "<div id=\"removePanel\" class=\"panel\" style=\"display: none\">"; }
        public static string GetText462() { return "<h2>Remove the project</h2>"; }
        public static string GetText463() { return "<div class=\"hint\">Type DELETE to remove the project with all its versions.</div>"; }
        public static string GetText464() { return "<div class=\"row\">"; }
        public static string GetText465() { return "<input id=\"removeConfirm\" type=\"text\" size=\"20\" />"; }
        public static string GetText466() { return "<span class=\"hint\">in capitals</span>"; }
        public static string GetText467() { return "<div class=\"row\">"; }
        public static string GetText468() { return "<span id=\"confirmRemoveBox\"><button id=\"confirmRemove\" type=\"button\" class=\"warn\">Remove</button></span>"; }
        public static string GetText469() { return "<span id=\"removeBusy\" class=\"hint\" style=\"display: none\">Removing...</span>"; }
        public static string GetText470() { return "<button id=\"closeRemove\" type=\"button\">Close</button>"; }
        public static string GetText471() { return "<div class=\"hint\">The folders of the project are deleted.</div>"; }
        /// <summary>
        /// The fragment opens three divs, the section, the compare block and compareControls, named
        /// by GetText274; later entries have to close all three in reverse order or the rest of the
        /// page nests inside the controls.
        /// </summary>
        public static string GetText472() { return "<div class=\"section\"><h2>Comparison</h2><div class=\"compare\"><div id=\"compareControls\">"; }
        public static string GetText473() { return "<div id=\"compareStart\" style=\"display: none\"><button id=\"startCompare\" type=\"button\">Start the comparison</button><button id=\"compareBack\" type=\"button\">Back</button></div>"; }
        public static string GetText474() { return "<div id=\"compareNote\" class=\"hint\">Pick two versions on the left. Records whose marked sections differ open in the text comparison tool."; }
        public static string GetText475() { return "<button id=\"leaveCompare\" type=\"button\">Leave the comparison</button>"; }
        public static string GetText476() { return "<div id=\"compareProgress\" style=\"display: none\">"; }
        public static string GetText477() { return "<span id=\"compareStatus\"></span>"; }
        public static string GetText478() { return "<button id=\"cancelCompare\" type=\"button\">Cancel</button>"; }
        public static string GetText479() { return "The projects page could not be built."; }
        public static string GetText480() { return "projectsHint"; }
        public static string GetText481() { return "noProjects"; }
        public static string GetText482() { return "versionHint"; }
        public static string GetText483() { return "addUnavailable"; }
        public static string GetText484() { return "projectHint"; }
        public static string GetText485() { return "noVersions"; }
        public static string GetText486() { return "oneVersion"; }
        public static string GetText487() { return "compareStart"; }
        /// <summary>
        /// ScriptBridge.ReadEnvironment joins this name to the system temp folder to form the work
        /// root, and each CreateWorkFolder call creates a new subfolder there named by a GUID
        /// without hyphens, so two calls never share a folder.
        /// </summary>
        public static string GetText488() { return "VersionExplorer"; }
        public static string GetText489() { return "VERSION_EXPLORER_LOG"; }
        public static string GetText490() { return "VersionExplorer.log"; }
        /// <summary>
        /// Both GetText491 and GetText534 take one String.Format argument; with the argument x the
        /// result is "Started x" or "Ended x".
        /// </summary>
        public static string GetText491() { return "Started {0}"; }
        public static string GetText492() { return "Log opened"; }
        public static string GetText493() { return "Settings loaded"; }
        public static string GetText494() { return "(version "; }
        public static string GetText495() { return ")"; }
        public static string GetText496() { return "Version shown"; }
        public static string GetText497() { return "Options page built"; }
        public static string GetText498() { return "Window layout restored"; }
        public static string GetText499() { return "Development environment looked up"; }
        public static string GetText500() { return "Projects read"; }
        public static string GetText501() { return "Projects page built"; }
        public static string GetText502() { return "Welcome page built"; }
        public static string GetText503() { return "Compare page built"; }
        public static string GetText504() { return "/debug"; }
        public static string GetText505() { return "/trace"; }
        public static string GetText506() { return "/inspect"; }
        public static string GetText507() { return "The program can't be started with this option."; }
        public static string GetText508() { return "Loading..."; }
        public static string GetText509() { return "Version Explorer"; }
        /// <summary>
        /// The title prefix ends in a space, a hyphen and a space, so a name appended directly
        /// reads as a suffix of the plain title in GetText509.
        /// </summary>
        public static string GetText510() { return "Version Explorer - "; }
        /// <summary>
        /// GetText511 to GetText514 and GetText519 are the files of a where-used set.
        /// ScriptBridge.CopyAndVerify copies each of them and compares source and target sizes;
        /// only GetText519 may be missing from the source. ScriptBridge.FindVersions loads the
        /// records of a version only when GetText514 exists in its folder.
        /// </summary>
        public static string GetText511() { return "Objects.txt"; }
        public static string GetText512() { return "Lines.bin"; }
        public static string GetText513() { return "Details.bin"; }
        public static string GetText514() { return "Records.txt"; }
        public static string GetText515() { return ". use"; }
        public static string GetText516() { return "Fields"; }
        public static string GetText517() { return "Sections"; }
        public static string GetText518() { return "Bundles"; }
        public static string GetText519() { return "Markup.bin"; }
        public static string GetText520() { return "Archiver.exe"; }
        public static string GetText521() { return "Exporter.exe"; }
        public static string GetText522() { return "Updater.exe"; }
        /// <summary>
        /// The placeholder takes the name of the missing program, so with GetText520 as the
        /// argument the message reads "The program Archiver.exe is missing. Please install the
        /// program again."
        /// </summary>
        public static string GetText523() { return "The program {0} is missing. Please install the program again."; }
        public static string GetText524() { return "Missing program"; }
        /// <summary>
        /// Argument fragments that open a double quote for the value that follows: GetText525, a
        /// path and a closing quote give -out "C:\out dir". GetText529 and GetText530 close the
        /// quote of the previous value and open the next one, so a value holding a space stays one
        /// argument.
        /// </summary>
        public static string GetText525() { return "-out \""; }
        public static string GetText526() { return "-update"; }
        /// <summary>
        /// A single description and pattern pair, so the dialog offers only zip archives; adding a
        /// second choice means adding another pair.
        /// </summary>
        public static string GetText527() { return "Archives (*.zip)|*.zip"; }
        public static string GetText528() { return "Choose the archive of a version"; }
        public static string GetText529() { return "\" -out \""; }
        public static string GetText530() { return "\" -project \""; }
        public static string GetText531() { return " -out \""; }
        public static string GetText532() { return "The web site could not be opened."; }
        public static string GetText533() { return "Updater.bak"; }
        public static string GetText534() { return "Ended {0}"; }
        public static string GetText535() { return "Choose the folder for the project data"; }
        public static string GetText536() { return "firstMenuItem"; }
        public static string GetText537() { return "secondMenuItem"; }
        public static string GetText538() { return "mainTabs"; }
        public static string GetText539() { return "welcomeTab"; }
        public static string GetText540() { return "Welcome"; }
        public static string GetText541() { return "welcomeLogo"; }
        public static string GetText542() { return "welcomeBrowser"; }
        public static string GetText543() { return "projectsTab"; }
        public static string GetText544() { return "Projects"; }
        public static string GetText545() { return "projectSplit"; }
        public static string GetText546() { return "projectTable"; }
        public static string GetText547() { return "projectBrowser"; }
        public static string GetText548() { return "whereUsedTab"; }
        public static string GetText549() { return "Where used"; }
        public static string GetText550() { return "detailsSplit"; }
        public static string GetText551() { return "detailsTree"; }
        public static string GetText552() { return "detailTabs"; }
        public static string GetText553() { return "summaryTab"; }
        public static string GetText554() { return "Summary"; }
        public static string GetText555() { return "summaryLogo"; }
        public static string GetText556() { return "summaryNoteLabel"; }
        public static string GetText557() { return "Pick a use in the details to jump to its line."; }
        public static string GetText558() { return "summaryHintLabel"; }
        public static string GetText559() { return "Expand a record in the tree to see its details."; }
        public static string GetText560() { return "No record is shown."; }
        public static string GetText561() { return "detailsTab"; }
        public static string GetText562() { return "Lines"; }
        public static string GetText563() { return "summaryBrowser"; }
        public static string GetText564() { return "compareTab"; }
        public static string GetText565() { return "Compare"; }
        public static string GetText566() { return "compareBrowser"; }
        public static string GetText567() { return "optionsTab"; }
        public static string GetText568() { return "Options"; }
        public static string GetText569() { return "optionsBrowser"; }
        public static string GetText570() { return "aboutTab"; }
        public static string GetText571() { return "About"; }
        public static string GetText572() { return "versionLabel"; }
        public static string GetText573() { return "(version)"; }
        public static string GetText574() { return "aboutLogo"; }
        public static string GetText575() { return "aboutSubtitleLabel"; }
        public static string GetText576() { return "Where-used data and versions of projects"; }
        public static string GetText577() { return "aboutTitleLabel"; }
        public static string GetText578() { return "aboutLink"; }
        public static string GetText579() { return "www.example.com"; }
        public static string GetText580() { return "aboutLabel3"; }
        public static string GetText581() { return "More on the web site:"; }
        public static string GetText582() { return "aboutLabel2"; }
        public static string GetText583() { return "and compares the versions of a project."; }
        public static string GetText584() { return "aboutLabel1"; }
        public static string GetText585() { return "Shows where objects are used"; }
        public static string GetText586() { return "aboutStatusLabel"; }
        public static string GetText587() { return "-"; }
        public static string GetText588() { return "aboutLabel6"; }
        public static string GetText589() { return "the user's documents folder."; }
        public static string GetText590() { return "aboutLabel5"; }
        public static string GetText591() { return "Settings and log are kept in"; }
        public static string GetText592() { return "aboutLabel4"; }
        public static string GetText593() { return "The data folder is set in the options."; }
        public static string GetText594() { return "$this.Icon"; }
        public static string GetText595() { return "MainForm"; }
        public static string GetText596() { return "about:blank"; }
        public static string GetText597() { return "Copy"; }
        public static string GetText598() { return "L"; }
        public static string GetText599() { return "background-color: #ffff99;"; }
        /// <summary>
        /// The rule white-space pre keeps the spaces and line breaks of each line div as written.
        /// The classes k, s, c and r match the spans opened by GetText636, GetText638, GetText639
        /// and GetText642, which give keywords, strings, comments and references their colours.
        /// </summary>
        public static string GetText600() { return "div { white-space: pre; } a { color: #1f4e79; text-decoration: none; } .k { color: #0000c0; } .s { color: #a31515; } .c { color: #008000; } .r { color: #1f4e79; text-decoration: underline; }"; }
        /// <summary>
        /// The script element started here holds the function from GetText602 and GetText603 and
        /// ends with GetText604.
        /// </summary>
        public static string GetText601() { return "<script type=\"text/javascript\">"; }
        /// <summary>
        /// The function opens a brace that GetText603 does not close; a closing brace has to come
        /// before GetText604, or the script fails to parse and selectedHtml is never defined.
        /// </summary>
        public static string GetText602() { return "function selectedHtml() {"; }
        /// <summary>
        /// The function returns the selected part of the page as HTML. With window.getSelection it
        /// clones only the first range into a detached div and returns that div's innerHTML; the
        /// older document.selection branch returns the text range's htmlText; with neither, or
        /// without a selection range, it returns an empty string.
        /// </summary>
        public static string GetText603() { return "var s = window.getSelection ? window.getSelection() : null; if (s && s.rangeCount > 0) { var d = document.createElement('div'); d.appendChild(s.getRangeAt(0).cloneContents()); return d.innerHTML; } return document.selection ? document.selection.createRange().htmlText : '';"; }
        public static string GetText604() { return "</script>"; }
        /// <summary>
        /// String.Format fills in the font name and the size in points: "Segoe UI" and 9 give a
        /// body tag with font-family 'Segoe UI' and font-size 9pt. A font name holding a single
        /// quote would end the quoted CSS value early.
        /// </summary>
        public static string GetText605() { return "<body style=\"font-family: '{0}'; font-size: {1}pt;\">"; }
        public static string GetText606() { return "<DIV"; }
        /// <summary>
        /// The same name as the function defined by GetText602, so a call made by this name reaches
        /// that function only while both texts match.
        /// </summary>
        public static string GetText607() { return "selectedHtml"; }
        public static string GetText608() { return "SelectAll"; }
        public static string GetText609() { return "&nbsp;"; }
        public static string GetText610() { return "CW"; }
        public static string GetText611() { return "div"; }
        public static string GetText612() { return "background-color: #f0f0f0;"; }
        public static string GetText613() { return "<DIV"; }
        public static string GetText614() { return "about:"; }
        public static string GetText615() { return "C"; }
        /// <summary>
        /// ScriptBridge.ReadRecordText strips every trailing copy of this separator, so
        /// "a\r\nb\r\n\r\n" after the header becomes "a\r\nb". The header is cut at the first line
        /// feed, so the carriage return of the first line goes with the header and the records
        /// start right after it.
        /// </summary>
        public static string GetText616() { return "\r\n"; }
        public static string GetText617() { return "\t"; }
        public static string GetText618() { return "0"; }
        public static string GetText619() { return "Interface.dll"; }
        public static string GetText620() { return "The interface library could not be loaded."; }
        public static string GetText621() { return "The interface library is not loaded."; }
        public static string GetText622() { return "A function of the interface library is missing."; }
        public static string GetText623() { return "Initialize"; }
        public static string GetText624() { return "IsReady"; }
        public static string GetText625() { return "SetOption"; }
        public static string GetText626() { return "SetPath"; }
        public static string GetText627() { return "GetError"; }
        public static string GetText628() { return "The interface library could not be started."; }
        public static string GetText629() { return "Settings.xml"; }
        public static string GetText630() { return "https://www.example.com/version.html"; }
        public static string GetText631() { return "/body"; }
        public static string GetText632() { return "The markup index is damaged."; }
        public static string GetText633() { return "The markup index does not fit the lines."; }
        public static string GetText634() { return "<div id=\"L"; }
        public static string GetText635() { return "\">"; }
        public static string GetText636() { return "<span class=\"k\">"; }
        public static string GetText637() { return "</span>"; }
        public static string GetText638() { return "<span class=\"s\">"; }
        public static string GetText639() { return "<span class=\"c\">"; }
        public static string GetText640() { return "<a href=\""; }
        public static string GetText641() { return "</a>"; }
        public static string GetText642() { return "<span class=\"r\">"; }
        public static string GetText643() { return "SOFTWARE\\Clients\\Development"; }
        public static string GetText644() { return "-70"; }
        public static string GetText645() { return "-80"; }
        public static string GetText646() { return "-90"; }
        public static string GetText647() { return "-100"; }
        public static string GetText675() { return "\r\n"; }
        public static string GetText676() { return "\t"; }
        public static string GetText677() { return "sessionLoaded"; }
        /// <summary>
        /// GetText682 and GetText683 take one argument, the section, and GetText684 takes three,
        /// joined by single spaces; String.Format throws a FormatException when fewer arguments are
        /// given.
        /// </summary>
        public static string GetText682() { return "Section {0} is missing."; }
        public static string GetText683() { return "Section {0} differs."; }
        public static string GetText684() { return "{0} {1} {2}"; }
        public static string GetText685() { return "Changed sections:"; }
        /// <summary>
        /// GetText686 and GetText687 wrap a heading from both sides, so a heading named Totals
        /// becomes "=== Totals ===".
        /// </summary>
        public static string GetText686() { return "=== "; }
        public static string GetText687() { return " ==="; }
    }
}
