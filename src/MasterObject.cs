/*
 * Runs a letter-substitution puzzle screen. NewPuzzle loads a puzzle string, splits off any clue
 * after '@', wraps the text into 30-character lines, scrambles it with a key and shows it on the
 * bottom row of pRow. The player's guesses live in the static MyKey, where position i holds the
 * letter guessed for OrgAlph[i]. ChangeKey edits one position, and DoReveal rebuilds Revealed from
 * Scrambled and puts it on the top row, padded to MAX_LETTERS. STATE records which panel is open,
 * and Update, NextButtonClicked and the option setters check it before acting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MasterObject : MonoBehaviour {

    public TheKeyboard myBoard;
    public PrefManager pMan;
    public OptionsPanel optPan;
    public PuzzleMenu puzPan;
    public HelpPanel helpPan;
    public CluePanel cluePan;

    /// <summary>
    /// These statics are shared by the static helpers below; Scrambled must be set before DoReveal,
    /// MakeRevealed or SetRevealed read it.
    /// </summary>
    public static string CorrectKey;
    public static string Original;
    public static string Scrambled;
    /// <summary>
    /// Holds 26 dashes, one per letter of OrgAlph; a dash means no guess yet, so unguessed letters
    /// show as '-' in Revealed.
    /// </summary>
    public static string MyKey = "--------------------------";

    /// <summary>
    /// STATE holds one of the values below; they are public fields rather than constants, so an
    /// inspector change to any of them changes what the checks in this class match.
    /// </summary>
    public int STATE = 1;
    public int NORMAL = 1;
    public int OPTIONS = 2;
    public int LIST = 3;
    public int HELP = 4;
    public int CLUE = 5;
    public int UNLOCK = 6;
    public int CONFIRM_RESET = 7;

    public bool ShowAlreadyOn = false;

    public Text Indicator;
    public Toggle DontAllowTog;
    public Toggle AutoMoveTog;
    public Toggle ShowAlreadyTog;
    public PuzzleHolder puzzleHolder;
    public int CurrentPuzzleNumber;
    public Text PuzzNum;
    public SuccessPanel successPanel;

    public string ClueString;
    public PuzzleLettersRow pRow;
    public GameObject ClueTab;
    public GameObject OptionsTab;
    public GameObject CheckButton;
    public UnityAdsExample UnityAd;
    private CreateKey cKey;

    public bool DontAllowDupes = true;
    public bool AutoMove = true;

    public int CursorPos;
    public int TotalCreatedPuzzles = 192;
    public int TotalAvailablePuzzles;
    public static int MAX_LETTERS = 180;

	// Use this for initialization
	void Start () {
        // CheckWinObj must be assigned before Start runs, or GetComponent throws.
        cKey = FindObjectOfType(typeof(CreateKey)) as CreateKey;
        puzzleHolder = FindObjectOfType(typeof(PuzzleHolder)) as PuzzleHolder;
        CheckWinAnim = CheckWinObj.GetComponent<Animator>();
        SetBoolsFromPrefs();        
	}
	
    string DAPref = "DontAllowPref";
    string MOPref = "MoveOpenPref";
    string SAPref = "ShowAlreadyPref";
    public int HowManyPuzzlesStarted;

    public GameObject CheckWinObj;
    public Animator CheckWinAnim;

    public void SetBoolsFromPrefs()
        {
        // With no stored pref, DontAllowDupes and AutoMove start on and ShowAlreadyOn starts off;
        // the setters below write the same keys as 1 or 0.
        DontAllowDupes = PlayerPrefs.GetInt(DAPref, 1) == 1;
        AutoMove = PlayerPrefs.GetInt(MOPref, 1) == 1;
        ShowAlreadyOn = PlayerPrefs.GetInt(SAPref, 0) == 1;
        }

    public bool AreThereLockedPuzzles()
        {
        return TotalCreatedPuzzles > TotalAvailablePuzzles;
        }

    public int HowManyLockedSets()
        {
        // Integer division: with 192 created and 96 available this returns 1, but with 150
        // available it returns 0 even though puzzles are still locked.
        return (TotalCreatedPuzzles - TotalAvailablePuzzles) / 96;
        }

    void Update()
        {
        // These are separate ifs, and each sets STATE to NORMAL, which no later check matches;
        // CONFIRM_RESET is tested last so that returning to OPTIONS does not also close the
        // options panel in the same frame.
        if (Input.GetKeyDown(KeyCode.Backspace))
            {
            if (STATE == OPTIONS)
                {
                print("bacskpacefrom options");
                optPan.gameObject.SetActive(false);
                STATE = NORMAL;
                }
            if (STATE == LIST)
                {
                puzPan.gameObject.SetActive(false);
                STATE = NORMAL;
                }
            if (STATE == HELP)
                {
                helpPan.gameObject.SetActive(false);
                STATE = NORMAL;
                }
            if (STATE == CLUE)
                {
                cluePan.gameObject.SetActive(false);
                STATE = NORMAL;
                }
            if (STATE == CONFIRM_RESET)
                {
                // FindObjectOfType skips inactive objects, so this relies on the ConfirmReset
                // being active while in this state.
                ConfirmReset confReset = (ConfirmReset) FindObjectOfType(typeof(ConfirmReset));
                confReset.gameObject.SetActive(false);
                STATE = OPTIONS;
                }
            }
        }

    void AutoSolve ()
        {
        // Shows the full answer regardless of MyKey, then turns off keys, cursors and deletes so
        // no further guesses are entered, and brings in the success panel.
        Revealed = Original;
        pRow.SetTop(SetFullLength(Revealed));
        myBoard.SetAllKeysOff();
        pRow.AllCursorsOff();
        myBoard.SetDeletes(false);
        BringInAnswer();

        }

    public GameObject LockFront;
    public Animator LockAnime;

    public void DoUnlockAnime ()
        {
        print("do");
        LockFront.SetActive(true);
        LockAnime.gameObject.SetActive(true);
        LockAnime.SetTrigger("Do");

        // Invoke finds HideUnlockAnime by name after 0.6 seconds, so renaming that method stops
        // the lock from hiding.
        Invoke("HideUnlockAnime", .6f);
        }

    public void HideUnlockAnime ()
        {
        LockAnime.gameObject.SetActive(false);
        LockFront.SetActive(false);
        }

    public void NewPuzzle (int n)
        {
        Indicator.gameObject.SetActive(false);
        HowManyPuzzlesStarted++;
        // The ad shows on the 6th, 13th and 20th start, and on every 7th start after that.
        if (HowManyPuzzlesStarted % 7 == 6)
            UnityAd.ShowAd();

        ClueTab.SetActive(true);
        OptionsTab.SetActive(true);
        CheckButton.SetActive(true);

        myBoard.gameObject.SetActive(true);
        pRow.gameObject.SetActive(true);

        successPanel.Disappear();
        SetCheckWinAnim(false);
        pRow.ResetColor();
        myBoard.SetDeletes(true);
        CursorPos = 0;
        CurrentPuzzleNumber = n;
        PuzzNum.text = (n + 1).ToString();
        // Starts as the alphabet rotated by one (BCD...ZA) before GenerateKey runs below.
        CorrectKey = OrgAlph.Substring(1) + OrgAlph[0];

        Original = puzzleHolder.Puzzle[n];
        // Text after the first '@' becomes the clue and is cut from the puzzle, so "HELLO@A
        // greeting" gives Original "HELLO" and ClueString "A greeting".
        if (Original == string.Empty)
            Original = "Error. No Puzzle Loaded@Error";
        if (Original.Contains("@"))
            {
            int position = Original.IndexOf('@');
            ClueString = Original.Remove(0, position+1);

            Original = Original.Remove(position);
            }
        else
            {
            ClueString = "No clue given for this puzzle.";
            }
        if (Original.Contains("-"))
            print("Puzzle " + n + " has a dash.");

        cluePan.SetText(ClueString);
        // The success panel gets the unwrapped text; from here on Original holds the wrapped form
        // that IsSolved compares against.
        successPanel.SetText(Original);

        Original = RespectSpacing(Original, 30);

        // Scrambled must be built before DeleteAll, whose DoReveal reads it.
        cKey.GenerateKey();
        Scrambled = CrackObject.Convert(Original, CorrectKey);

        pRow.SetBottom(SetFullLength(Scrambled));

        DeleteAll();
        DoReveal();

        pRow.pairs[0].Top.GetReady();

            // Runs after the reveal above, so a finished puzzle's blank reveal is replaced at once
            // by the full answer.
            if ((ShowAlreadyOn) && (pMan.IsFinished[CurrentPuzzleNumber]))
                {
                print("call auto solve");
                AutoSolve();
                }

        }

    public static string Revealed = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    public static string OrgAlph = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    public static void SetRevealed() {
        Revealed = CrackObject.Convert(Scrambled, MyKey);
    }

    public static bool IsSolved() {
        // Upper-cases Original in place, so later reads also see the upper-case form.
        Original = Original.ToUpper ();
        return Revealed == Original;
    }

    public static void DoReveal() {
        PuzzleLettersRow pRow = FindObjectOfType(typeof(PuzzleLettersRow)) as PuzzleLettersRow;
        MakeRevealed ();
        pRow.SetTop(SetFullLength(Revealed));
    }

    public static string SetFullLength(string ToSet) {
        // Strings already at or over MAX_LETTERS come back unchanged.
        while (ToSet.Length < MAX_LETTERS)
            ToSet += " ";
        return ToSet;
    }

    public void SetCheckWinAnim (bool ON)
        {
        if (ON)
            CheckWinAnim.SetInteger("StateInt", 2);
        else
            CheckWinAnim.SetInteger("StateInt", 1);
        }

    public int NextUnsolved ()
        {
        // Searches forward from the puzzle after the current one, then wraps to the start, and
        // never returns the current one. With 10 available, current 8 and puzzle 9 finished, it
        // checks 9, then 0 through 7, and returns -1 if all of those are finished.
        for (int i = CurrentPuzzleNumber+1; i < TotalAvailablePuzzles; i++)
            {
            if (!pMan.IsFinished[i])
                return i;
            }
        for (int i = 0; i < CurrentPuzzleNumber; i++)
            {
            if (!pMan.IsFinished[i])
                return i;
            }
        return -1;
        }

    public void NextButtonClicked ()
        {
        if (STATE != NORMAL)
            return;
        
        int nextUnsolved = NextUnsolved();
        if (nextUnsolved > -1)
            NewPuzzle(nextUnsolved);
        }

    public static void MakeRevealed() {
        string rev = string.Empty;
        for (int i = 0; i < Scrambled.Length; i++) {
            // Characters outside OrgAlph, such as spaces, punctuation and lower-case letters, pass
            // through unchanged; each upper-case letter is replaced by MyKey at its alphabet
            // index.
            rev += ScramCharToRevChar(Scrambled[i]);
        }
        Revealed = rev;
    }

    public static string ScramCharToRevChar(char c) {
        int ind = OrgAlph.IndexOf(c.ToString());
        if (ind == -1)
            return c.ToString();
        else
            return MyKey[ind].ToString();
    }

    public static void ChangeKey(char a, char b) {
        // If a is not an upper-case letter, ind is -1, no position matches and the key is rebuilt
        // unchanged; the loop relies on MyKey holding 26 characters.
        int ind = OrgAlph.IndexOf(a.ToString());
        int i;
        string newKey = string.Empty;
        for (i = 0; i < 26; i++) {
            if (i == ind) {
                newKey += b.ToString();
            } else {
                newKey += MyKey[i];
            }
        }
        MyKey = newKey;
        print(a + " becomes " + b);
        print(newKey);
        DoReveal();
    }

    public string RespectSpacing(string IN, int PerLine) {
        // Without '*' the whole text is wrapped; with it, only the part before the first '*' is
        // wrapped, and the rest is kept as written.
        if (!IN.Contains("*")) {
            return NewRespectSpacing (IN, PerLine);
        } else {
            // Text after the first '*' is pushed to the end of the MAX_LETTERS area. A wrapped
            // phrase of 30 and an author of 20 get 130 spaces between them, for 180 in all. If they
            // exceed 180 together, no filler is added.
            int ind = IN.IndexOf("*");
            string phrase = IN.Remove(ind);
            phrase = NewRespectSpacing(phrase, PerLine);
            string author = IN.Remove(0, ind+1);
            int remaining = MAX_LETTERS - (phrase.Length + author.Length);
            string filler = string.Empty;
            for (int i = 0; i < remaining; i++)
            {
                filler += " ";
            }
            return phrase + filler + author;

        }
    }

    public void AddCurrentToSolveds ()
        {
        pMan.AddToSolveds(CurrentPuzzleNumber);
        }

    public static string NewRespectSpacing(string Str, int PerLine) {
        string returner = string.Empty;
        int linelength = PerLine;
        Str = Str.Trim ();
        // Consecutive spaces produce empty words, and each adds one extra space.
        string[] words = Str.Split(' ');
        // Wraps greedily, with linelength marking the end of the current line; before a word that
        // would pass it, the line is padded to that end. With PerLine 10, "HELLO BIG WORLD" gives
        // "HELLO BIG " followed by "WORLD ", 16 characters in all.
        for (int i = 0; i < words.Length; i++) {
            if (words[i].Length + returner.Length > linelength) {
                returner = returner.PadRight(linelength);
                linelength += PerLine;
                }
            returner += words[i];
            // A word that ends exactly at the line end gets no trailing space and moves linelength
            // on, so the next word starts the next line.
            if (returner.Length < linelength)
                returner += " ";
            else 
                linelength += PerLine;
        }

        // A '*' in the wrapped text becomes a space, and spaces are inserted at its position until
        // the string reaches MAX_LETTERS, pushing the text after it to the end.
        if (returner.Contains("*")) {
            int ind = returner.IndexOf('*');
            returner = returner.Replace('*', ' ');
            while (returner.Length < MAX_LETTERS)
                returner = returner.Insert(ind, " ");
        }

        return returner;
    }

    public void DeleteAll()
        {
        // Clears every guess, then redraws the top row and has the keyboard refresh which keys are
        // on.
        MyKey = "--------------------------";
        DoReveal();
        myBoard.SetKeysOnAndOff ();
        }

    public void SetDontAllowDupe ()
        {
        // Ignored unless the options state is current; each accepted change is saved under the key
        // SetBoolsFromPrefs reads.
        if (STATE != OPTIONS)
            return;
        DontAllowDupes = DontAllowTog.isOn;
        PlayerPrefs.SetInt(DAPref, DontAllowDupes ? 1 : 0);
        TheKeyboard kBoard = FindObjectOfType(typeof(TheKeyboard)) as TheKeyboard;
        kBoard.SetKeysOnAndOff();
        }
    public void SetAutoMove ()
        {
        if (STATE != OPTIONS)
            return;
        AutoMove = AutoMoveTog.isOn;
        PlayerPrefs.SetInt(MOPref, AutoMove ? 1 : 0);
        }
    public void SetShowAlready ()
        {
        if (STATE != OPTIONS)
            return;
        ShowAlreadyOn = ShowAlreadyTog.isOn;
        PlayerPrefs.SetInt(SAPref, ShowAlreadyOn ? 1 : 0);
        }

    public void BackButtonClicked ()
        {
        // Only the options and list panels are closed here, each through its own DeAct.
        if (STATE == OPTIONS)
            optPan.DeAct();
        if (STATE == LIST)
            puzPan.DeAct();
        }

    public void BringInAnswer ()
        {
        successPanel.Appear();
        }
}
