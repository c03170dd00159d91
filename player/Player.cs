// The player does what Unity's scene and host do for this game, and no more: it builds the
// scene's objects in code, fills the fields that the scene would fill, wires each button and
// toggle, loads the scene, then runs a frame for each typed command and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start must run before Do or Screen, since it fills row, list and panels, the static fields that
/// the other two read.
/// </summary>
public static class Player {
	/// <summary>
	/// Each frame advances game time by this much. Time.deltaTime and Invoke delays are measured in
	/// these steps.
	/// </summary>
	const float FrameTime = 0.02f;
	static PuzzleLettersRow row;
	/// <summary>
	/// The puzzle list. Screen compares each selector's sprite with its doneSprite to mark a puzzle
	/// as solved.
	/// </summary>
	static PuzzleMenu list;
	/// <summary>
	/// Every panel root, in the order it was built. Clickable treats the last active one as the
	/// panel on top.
	/// </summary>
	static List<GameObject> panels;

	/// <summary>
	/// Prints the opening screen, then runs one Do and prints one screen for each input line until
	/// ReadLine returns null at end of input.
	/// </summary>
	public static void Main() {
		Start();
		Console.Write(Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Do(line);
			Console.Write(Screen());
		}
	}

	/// <summary>
	/// The GameObject constructor registers the object with Engine. Before Engine.Load,
	/// SetActive(false) only hides the object, so an inactive object gets no Awake until it is
	/// first shown.
	/// </summary>
	static GameObject Object(string name, GameObject parent, bool active = true) {
		GameObject g = new GameObject(name, parent);
		g.SetActive(active);
		return g;
	}
	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() {
		return Object(name, parent, active).AddComponent<T>();
	}
	/// <summary>
	/// A Text with no Button, so Screen prints it as "name: text".
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "") {
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}
	/// <summary>
	/// The object's name is what "click NAME" matches in Do.
	/// </summary>
	static GameObject Button(string name, GameObject parent, Action click, bool active = true) {
		GameObject g = Object(name, parent, active);
		g.AddComponent<Button>().onClick.AddListener(click);
		return g;
	}
	/// <summary>
	/// The listener drops the new bool, so the handler has to read the toggle's state itself.
	/// </summary>
	static Toggle Toggle(string name, GameObject parent, Action change) {
		Toggle t = Add<Toggle>(name, parent);
		t.onValueChanged.AddListener(on => change());
		return t;
	}
	/// <summary>
	/// A hidden root object with no parent. Call order sets the stacking, so each panel built later
	/// sits above the earlier ones.
	/// </summary>
	static T Panel<T>(string name) where T : Component, new() {
		GameObject g = Object(name, null, false);
		panels.Add(g);
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Builds and loads the scene, then runs its first frame.
	/// </summary>
	public static void Start() {
		// NewScene clears the objects and rereads PlayerPrefs, so Start can be called again to
		// restart on the saved state.
		Engine.NewScene();
		panels = new List<GameObject>();
		// The keyboard comes before MasterObject, so that a Backspace that closes a panel does not
		// also reach DEL in the same frame.
		TheKeyboard board = Add<TheKeyboard>("Keyboard", null, false);
		// MasterObject and its helpers share this one active object, so FindObjectOfType finds
		// each of them.
		GameObject game = Object("Game", null);
		MasterObject master = game.AddComponent<MasterObject>();
		master.pMan = game.AddComponent<PrefManager>();
		master.UnityAd = game.AddComponent<UnityAdsExample>();
		game.AddComponent<CreateKey>();
		game.AddComponent<PuzzleHolder>();
		master.myBoard = board;

		// Labels with no parent are printed whenever they are active.
		master.Indicator = Label("Indicator", null, "Click List to pick a puzzle, Next for the next unsolved one, Help for how to play.");
		master.PuzzNum = Label("Puzzle", null);
		// List and helpPan are still null at this point. The lambdas read them at click time,
		// after they have been built below.
		Button("List", null, () => list.ProAct());
		Button("Next", null, master.NextButtonClicked);
		Button("Help", null, () => master.helpPan.ProAct());
		// ClueTab, OptionsTab and Check start hidden. MasterObject holds them, and the tests
		// expect them to be clickable once a puzzle is open.
		master.ClueTab = Button("ClueTab", null, () => master.cluePan.ProAct(), false);
		master.OptionsTab = Button("OptionsTab", null, () => master.optPan.ProAct(), false);
		master.CheckButton = Button("Check", null, () => row.CheckLetters(), false);

		// One row object is shared by MasterObject, the keyboard and Screen through the row field.
		row = master.pRow = board.PLR = Add<PuzzleLettersRow>("Row", null, false);
		row.NormalColor = new Color(0, 0, 0, 1);
		// Screen draws ^ under a top letter whose color equals CursorColor, so this color must
		// differ from NormalColor.
		row.CursorColor = new Color(0, 0, 1, 1);
		// Each place is a top object named T plus its index, so "click T5" reaches place 5. The
		// top holds its Text, a Button that calls GetReady and a hidden X child. The bottom object
		// holds the scrambled letter's Text.
		for (int i = 0; i < MasterObject.MAX_LETTERS; i++) {
			PuzzleLettersRow.Pair pair = row.pairs[i] = new PuzzleLettersRow.Pair();
			GameObject top = Object("T" + i, row.gameObject);
			pair.Top = top.AddComponent<TopLetter>();
			pair.Top.MyNumber = i;
			pair.Top.MyText = top.AddComponent<Text>();
			top.AddComponent<Button>().onClick.AddListener(pair.Top.GetReady);
			pair.Top.TheX = Add<TheXScript>("X", top, false);
			pair.Top.TheX.gameObject.AddComponent<Text>();
			pair.Bottom = Add<BottomLetter>("B" + i, row.gameObject);
			pair.Bottom.MyText = pair.Bottom.gameObject.AddComponent<Text>();
		}
		for (int i = 0; i < 26; i++) {
			// Keys are named by their single letter in QWERTY order, so "click L" presses the L
			// key.
			KeyboardButton key = board.key[i] = Add<KeyboardButton>("QWERTYUIOPASDFGHJKLZXCVBNM"[i] + "", board.gameObject);
			key.MyText = key.gameObject.AddComponent<Text>();
			key.gameObject.AddComponent<Button>().onClick.AddListener(key.Pressed);
		}
		// DEL goes through the same Pressed path as the letters, with '-' as its char.
		board.DEL = Add<Button>("DEL", board.gameObject);
		KeyboardButton del = board.DEL.gameObject.AddComponent<KeyboardButton>();
		del.MyChar = '-';
		board.DEL.onClick.AddListener(del.Pressed);
		board.DELALL = Add<Button>("DELALL", board.gameObject);
		board.DELALL.onClick.AddListener(master.DeleteAll);

		// CheckWin stays active, so Screen always reports its Animator state.
		master.CheckWinObj = Object("CheckWin", null);
		master.CheckWinObj.AddComponent<Animator>();
		master.LockFront = Object("LockFront", null, false);
		master.LockAnime = Add<Animator>("LockAnime", null, false);
		master.successPanel = Add<SuccessPanel>("Success", null, false);
		master.successPanel.MyAnswer = Label("Answer", master.successPanel.gameObject);
		master.successPanel.Author = Label("Author", master.successPanel.gameObject);

		// The panels, each drawn over those before it; only the topmost open one takes clicks.
		list = master.puzPan = Panel<PuzzleMenu>("ListPanel");
		list.doneSprite = new Sprite { name = "done" };
		list.regSprite = new Sprite { name = "open" };
		// 96 selectors make up one page. The tests expect a selector's label to show its puzzle
		// number, with 97 in P1 on the second page.
		list.pSelector = new PuzzleSelector[96];
		for (int i = 0; i < 96; i++) {
			PuzzleSelector p = list.pSelector[i] = Add<PuzzleSelector>("P" + (i + 1), list.gameObject);
			p.myText = p.gameObject.AddComponent<Text>();
			p.gameObject.AddComponent<Image>();
			p.gameObject.AddComponent<Button>().onClick.AddListener(p.Clicked);
		}
		Button("PrevPage", list.gameObject, list.PrevButton);
		Button("NextPage", list.gameObject, list.NextButton);
		// The unlocking panel opens from NORMAL, so the list closes first.
		list.UnlockMoreButton = Button("UnlockMore", list.gameObject, () => { list.DeAct(); list.OpenRewardPanel(); });
		Button("Back", list.gameObject, master.BackButtonClicked);

		// Both labels are named "Unlocking", so Screen prints both of them under that name.
		UnlockingPanel unlocking = list.unlockingPanel = Panel<UnlockingPanel>("UnlockPanel");
		unlocking.CreditsText = Label("Unlocking", unlocking.gameObject);
		unlocking.LeftToUnlockText = Label("Unlocking", unlocking.gameObject);
		Button("Watch", unlocking.gameObject, unlocking.ClickedButton);
		Button("Unlock", unlocking.gameObject, unlocking.CheckToDoUnlock);
		Button("Close", unlocking.gameObject, unlocking.DeAct);

		master.helpPan = Panel<HelpPanel>("HelpPanel");
		Label("HowToPlay", master.helpPan.gameObject, "Each letter stands for another. Click a place in the top row (T and its number) and type the letter that its scrambled letter stands for. DEL or backspace clears it, DELALL all; Check marks wrong letters with X.");
		Button("Close", master.helpPan.gameObject, master.helpPan.DeAct);

		master.cluePan = Panel<CluePanel>("CluePanel");
		master.cluePan.ClueText = Label("Clue", master.cluePan.gameObject);
		Button("Close", master.cluePan.gameObject, master.cluePan.DeAct);

		master.optPan = Panel<OptionsPanel>("OptionsPanel");
		master.DontAllowTog = Toggle("DontAllowDuplicates", master.optPan.gameObject, master.SetDontAllowDupe);
		master.AutoMoveTog = Toggle("AutoMove", master.optPan.gameObject, master.SetAutoMove);
		master.ShowAlreadyTog = Toggle("ShowAlreadySolved", master.optPan.gameObject, master.SetShowAlready);
		// The confirm panel is built after the options panel, so it stacks above it and alone
		// takes clicks while open.
		ConfirmReset confirm = Panel<ConfirmReset>("ConfirmPanel");
		Button("ResetProgress", master.optPan.gameObject, confirm.ProAct);
		Button("Back", master.optPan.gameObject, master.BackButtonClicked);

		Label("Question", confirm.gameObject, "Clear all solved marks?");
		Button("Yes", confirm.gameObject, confirm.Yes);
		Button("No", confirm.gameObject, confirm.DeAct);

		// Load runs Awake and OnEnable on the active objects in creation order. The first frame
		// then runs Start and Update.
		Engine.Load();
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// Runs one command, then one frame.
	/// </summary>
	public static void Do(string command) {
		// The command splits into at most two words, so "click P3" gives "click" and "P3".
		string[] words = command.Trim().Split(' ', 2);
		if (words[0] == "click" && words.Length == 2) {
			// Only objects in the topmost open panel match, and the first match in creation order
			// wins.
			GameObject g = Clickable().FirstOrDefault(o => o.name == words[1].Trim());
			Toggle toggle = g == null ? null : g.GetComponent<Toggle>();
			if (g == null)
				Console.WriteLine("Nothing named " + words[1] + " can be clicked now.");
			else if (toggle != null)
				toggle.isOn = !toggle.isOn;
			else
				g.GetComponent<Button>().onClick.Invoke();
		}
		else if (words[0] == "wait" && words.Length == 2) {
			// The loop starts at one step because Do's closing frame supplies the last one. For
			// example, "wait 0.04" runs one loop frame and then the closing frame.
			for (float t = FrameTime; t < float.Parse(words[1], CultureInfo.InvariantCulture); t += FrameTime)
				Engine.Frame(FrameTime);
		}
		else if ((words[0].Length == 1 && char.IsAsciiLetter(words[0][0])) || words[0] == "backspace")
			Input.down.Add(words[0].ToLower());
		else if (words[0] != "")
			Console.WriteLine("Commands: click NAME, a letter, backspace, wait SECONDS.");
		// Every command, even a blank or unknown one, advances one frame. Frame clears Input.down
		// at its end, so each typed key reaches Update in exactly one frame.
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// While any panel is open, only the Buttons and Toggles inside the topmost one count. With no
	/// panel open, every active Button or Toggle counts.
	/// </summary>
	static IEnumerable<GameObject> Clickable() {
		GameObject top = panels.LastOrDefault(p => p.activeInHierarchy);
		return Engine.Active().Where(g => (g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null) && (top == null || g.IsIn(top)));
	}

	static string Places(Func<PuzzleLettersRow.Pair, string> show, int from) {
		// Takes up to 30 places from the given index. Skip and Take leave a short final line
		// short.
		return string.Concat(row.pairs.Skip(from).Take(30).Select(show));
	}

	/// <summary>
	/// The letter rows, 30 places a line with their cursors (^) and X marks, then every other text,
	/// the animations and what can be clicked.
	/// </summary>
	public static string Screen() {
		StringBuilder s = new StringBuilder("----\n");
		// The row is hidden until a puzzle opens, and then no letters are printed.
		if (row.gameObject.activeInHierarchy) {
			s.AppendLine("     |0        |10       |20");
			// For 180 places this makes six lines, labelled T0, T30 and so on up to T150.
			for (int line = 0; line < MasterObject.MAX_LETTERS; line += 30) {
				string bottom = Places(p => p.Bottom.MyText.text, line);
				// A line whose scrambled letters are all blank is skipped, which drops the unused
				// lines.
				if (bottom.Trim() == "")
					continue;
				// The label is right-aligned to four characters, so "  T0 " and "T150 " both take
				// five characters, matching the indent of the lines below.
				s.AppendLine(string.Format("{0,4} {1}", "T" + line, Places(p => p.Top.MyText.text, line)));
				// An X outranks the cursor mark at a place.
				string marks = Places(p => p.Top.TheX.gameObject.activeSelf ? "X" : p.Top.MyText.color.Equals(row.CursorColor) ? "^" : " ", line);
				if (marks.Trim() != "")
					s.AppendLine("     " + marks);
				s.AppendLine("     " + bottom);
			}
		}
		List<string> clicks = new List<string>();
		List<GameObject> clickable = Clickable().ToList();
		// Texts that carry a Button are left out here, because they appear in the Click list
		// instead. An alpha of 0.5 prints as "(fading in, 50%)".
		foreach (GameObject g in Engine.Active().Where(g => !g.IsIn(row.gameObject))) {
			Text t = g.GetComponent<Text>();
			Animator anim = g.GetComponent<Animator>();
			if (g.GetComponent<Button>() == null && t != null)
				s.AppendLine(g.name + ": " + t.text + (t.color.a < 1 ? string.Format(" (fading in, {0:0}%)", t.color.a * 100) : ""));
			if (anim != null && anim.state != "")
				s.AppendLine("Animation " + g.name + ": " + anim.state);
		}
		foreach (GameObject g in clickable.Where(g => !g.IsIn(row.gameObject))) {
			Text label = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			Toggle toggle = g.GetComponent<Toggle>();
			string click = g.name;
			// A selector labelled 1 prints as P1=1. A label that equals its object's name is not
			// repeated.
			if (label != null && label.text != g.name)
				click += "=" + label.text;
			if (image != null && image.sprite == list.doneSprite)
				click += "(solved)";
			if (toggle != null)
				click += toggle.isOn ? "[on]" : "[off]";
			clicks.Add(click);
		}
		// The 360 place objects are listed as a single entry, placed first.
		if (row.gameObject.activeInHierarchy && clickable.Any(g => g.IsIn(row.gameObject)))
			clicks.Insert(0, "T0..T179");
		s.AppendLine("Click: " + string.Join(" ", clicks));
		return s.ToString();
	}
}
