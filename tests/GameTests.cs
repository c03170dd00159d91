/*
 * Drives the game through Player's text commands and checks both the printed screen and the state
 * of MasterObject and PrefManager. Do sends commands one frame each and returns the screen after
 * the last one. Cursor reads a place's color, Log captures what print writes, and Solve fills
 * every open place with the phrase's letter. Several assertions depend on the contents of
 * Resources/Puzzles.txt, such as puzzle 2 being LOOK BEFORE YOU LEAP and puzzle 6 being KNOWLEDGE
 * IS POWER by FRANCIS BACON.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the player on cleared PlayerPrefs. They share the stand-in's state, so they
// all stand in this one class, which xunit runs one test at a time.
public class GameTests {
	/// <summary>
	/// With the file deleted, PlayerPrefs.Read finds nothing and starts empty, so no test sees
	/// another's progress.
	/// </summary>
	public GameTests() {
		File.Delete("PlayerPrefs.txt");
		Player.Start();
	}

	/// <summary>
	/// Looked up on every use because Player.Start replaces the whole scene.
	/// </summary>
	static MasterObject Master { get { return UnityEngine.Object.FindObjectOfType<MasterObject>(); } }

	static string Do(params string[] commands) {
		foreach (string command in commands)
			Player.Do(command);
		return Player.Screen();
	}

	static bool Cursor(int place) {
		return Master.pRow.pairs[place].Top.MyText.color.Equals(Master.pRow.CursorColor);
	}

	/// <summary>
	/// Redirects Console.Error, where print writes, for the duration of the commands, then restores
	/// it.
	/// </summary>
	static string Log(params string[] commands) {
		TextWriter err = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		Do(commands);
		Console.SetError(err);
		return log.ToString();
	}

	// Types the phrase's letter at each open place.
	static string Solve() {
		// Each open place takes two frames: one to click it and one to type its letter.
		for (int i = 0; i < MasterObject.Original.Length; i++)
			if (MasterObject.Revealed[i] == '-')
				Do("click T" + i, MasterObject.Original[i] + "");
		return Player.Screen();
	}

	[Fact]
	public void StartShowsTheIndicatorAndHidesThePuzzle() {
		string s = Player.Screen();
		Assert.Contains("Indicator: Click List", s);
		Assert.EndsWith("Click: List Next Help\n", s);
	}

	[Fact]
	public void ListShowsPagesOf96WithSolvedMarksAndCloses() {
		Do("click Next");
		Solve();
		string s = Do("click List");
		Assert.Contains("P1=1 P2=2(solved) P3=3 ", s);
		Assert.Contains("P96=96 ", s);
		Assert.Contains("P1=1 ", Do("click NextPage"));
		Assert.DoesNotContain("P1=", Do("click Back"));
		Assert.Equal(Master.NORMAL, Master.STATE);
	}

	[Fact]
	public void PuzzleFromTheListIsScrambledAndItsFirstPlaceSelected() {
		string s = Do("click List", "click P3");
		Assert.Contains("Puzzle: 3", s);
		Assert.Equal("THE EARLY BIRD CATCHES THE".PadRight(30) + "WORM ", MasterObject.Original);
		Assert.Equal(CrackObject.Convert(MasterObject.Original, MasterObject.CorrectKey), MasterObject.Scrambled);
		Assert.Contains("T0 --- ----- ---- ------- ---   ", s);
		Assert.True(Cursor(0) && Cursor(23) && !Cursor(1));
	}

	[Fact]
	public void NextTakesTheNextUnsolvedPuzzle() {
		Assert.Contains("Puzzle: 2", Do("click Next"));
		Master.pMan.AddToSolveds(2);
		Assert.Contains("Puzzle: 4", Do("click Next"));
	}

	[Fact]
	public void SelectingAPlaceSelectsEveryPlaceWithItsLetter() {
		Do("click List", "click P2", "click T1");
		for (int i = 0; i < 20; i++)
			Assert.Equal(MasterObject.Original[i] == 'O', Cursor(i));
	}

	[Fact]
	public void TypedLetterFillsTheSelectedPlacesHidesItsKeyAndMovesOn() {
		Do("click List", "click P2", "click T1");
		string s = Do("o");
		Assert.Contains("T0 -OO- ---O-- -O- ----", s);
		Assert.Contains(" U I P ", s);
		Assert.True(Cursor(3));
		Assert.Contains("T0 -OO- ---O-- -O- ----", Do("click T0", "o"));
		Assert.Contains("T0 LOO- ---O-- -O- L---", Do("click L"));
	}

	[Fact]
	public void DeleteClearsTheSelectedLetterAndDeleteAllClearsAll() {
		Do("click List", "click P2", "click T1", "o", "click T0", "l");
		Assert.Contains("T0 L--- ------ --- L---", Do("click T1", "backspace"));
		Assert.Contains("T0 ---- ------ --- ----", Do("click DELALL"));
	}

	[Fact]
	public void CheckMarksWrongLettersWithAnXThatFades() {
		Do("click List", "click P2", "click T0", "x", "click T1", "o", "click Check");
		Func<int, bool> x = i => Master.pRow.pairs[i].Top.TheX.gameObject.activeSelf;
		Assert.True(x(0) && x(16) && !x(1) && !x(3));
		Do("wait 2");
		Assert.False(x(0));
	}

	[Fact]
	public void SolvingSavesThePuzzleAndBringsInTheAnswer() {
		Do("click List", "click P6");
		string s = Solve();
		Assert.True(Master.pMan.IsFinished[5]);
		Assert.EndsWith("Click: T0..T179 List Next Help ClueTab OptionsTab Check\n", s);
		Assert.DoesNotContain("^", s);
		Assert.Contains("Animation CheckWin: StateInt=2", s);
		Assert.Contains("Answer: KNOWLEDGE IS POWER (fading in", s);
		s = Do("wait 3");
		Assert.Contains("Answer: KNOWLEDGE IS POWER\nAuthor: FRANCIS BACON\n", s);
	}

	[Fact]
	public void ClueTabShowsTheClueOrSaysThereIsNone() {
		Assert.Contains("Clue: LEARNING", Do("click List", "click P6", "click ClueTab"));
		Assert.DoesNotContain("Clue:", Do("click Close"));
		Assert.Contains("Clue: No clue given for this puzzle.", Do("click List", "click P4", "click ClueTab"));
	}

	[Fact]
	public void HelpOpensAndCloses() {
		Assert.Contains("HowToPlay: Each letter", Do("click Help"));
		Assert.DoesNotContain("HowToPlay", Do("click Close"));
		Assert.Equal(Master.NORMAL, Master.STATE);
	}

	[Fact]
	public void OptionsShowAndChangeTheFlags() {
		Do("click List", "click P2");
		Solve();
		Assert.Contains("DontAllowDuplicates[on] AutoMove[on] ShowAlreadySolved[off]", Do("click OptionsTab"));
		Do("click ShowAlreadySolved", "click AutoMove", "click Back", "click List", "click P2");
		Assert.True(Master.ShowAlreadyOn && !Master.AutoMove);
		Assert.Contains("T0 LOOK BEFORE YOU LEAP", Player.Screen());
		Assert.Contains("Answer: LOOK BEFORE YOU LEAP", Player.Screen());
	}

	[Fact]
	public void KeysHideUsedLettersOnlyWhenDuplicatesAreNotAllowed() {
		Do("click List", "click P2", "click OptionsTab", "click DontAllowDuplicates", "click Back");
		Assert.False(Master.DontAllowDupes);
		Assert.Contains(" U I O P ", Do("click T1", "o"));
		Assert.Contains("T0 OOO- ---O-- -O- O---", Do("click T0", "o"));
	}

	[Fact]
	public void ResetAsksThenClearsTheSolvedMarks() {
		Do("click List", "click P2");
		Solve();
		Assert.Contains("Question: Clear all solved marks?", Do("click OptionsTab", "click ResetProgress"));
		Do("click No");
		Assert.Equal(Master.OPTIONS, Master.STATE);
		Do("click ResetProgress", "backspace");
		Assert.Equal(Master.OPTIONS, Master.STATE);
		Assert.True(Master.pMan.IsFinished[1]);
		Do("click ResetProgress", "click Yes");
		Assert.Equal(Master.OPTIONS, Master.STATE);
		Assert.DoesNotContain("(solved)", Do("click Back", "click List"));
	}

	[Fact]
	public void WatchingAnAdEarnsASavedCredit() {
		Assert.Contains("Advertisement: playing rewardedVideo", Log("click List", "click UnlockMore", "click Watch"));
		string s = Player.Screen();
		Assert.Contains("Unlocking: Credits:    1", s);
		Assert.Contains("Unlocking: Puzzle Sets left to unlock: 1", s);
		Assert.Equal(1, PlayerPrefs.GetInt("Credits"));
		Assert.Contains("Credits:    1", Do("wait 0.4"));
	}

	[Fact]
	public void TwoCreditsUnlockTheNextSetOnce() {
		Assert.Contains("Credits:    1", Do("click List", "click UnlockMore", "click Watch", "click Unlock"));
		string s = Do("click Watch", "click Unlock");
		Assert.Contains("Animation LockAnime: Do", s);
		Assert.Contains("Credits:    0", s);
		Assert.Contains("left to unlock: 0", s);
		Assert.DoesNotContain("LockAnime", Do("wait 0.6"));
		Assert.Contains("Credits:    2", Do("click Watch", "click Watch", "click Unlock"));
		Assert.Contains("P1=97 ", Do("click Close", "click List", "click NextPage"));
		Assert.Contains("P1=1 ", Do("click PrevPage"));
	}

	[Fact]
	public void AnAdPlaysWhenThe6thAnd13thPuzzlesStart() {
		for (int n = 1; n <= 13; n++)
			Assert.Equal(n == 6 || n == 13, Log("click Next").Contains("Advertisement: playing video"));
	}

	[Fact]
	public void BackspaceClosesTheOpenPanel() {
		Do("click List", "click P2", "click T0", "l");
		foreach (string open in new[] { "click List", "click Help", "click ClueTab", "click OptionsTab" }) {
			Do(open);
			Assert.NotEqual(Master.NORMAL, Master.STATE);
			Assert.Contains("Click: T0..T179 List", Do("backspace"));
			Assert.Equal(Master.NORMAL, Master.STATE);
		}
		Assert.Contains("T0 L---", Player.Screen());
		Do("click List", "click UnlockMore", "backspace");
		Assert.Equal(Master.UNLOCK, Master.STATE);
		Assert.False(Master.optPan.gameObject.activeSelf);
	}

	[Fact]
	public void ProgressOptionsAndCreditsOutliveARestart() {
		Do("click List", "click P2");
		Solve();
		Do("click OptionsTab", "click AutoMove", "click Back", "click List", "click UnlockMore", "click Watch");
		Player.Start();
		Assert.False(Master.AutoMove);
		Assert.Contains("P2=2(solved)", Do("click List"));
		Assert.Contains("Credits:    1", Do("click UnlockMore"));
	}

	[Fact]
	public void KeyIsAShuffleWithNoFixedLetterAndConvertMapsOnlyLetters() {
		for (int n = 0; n < 50; n++) {
			MasterObject.CorrectKey = "BCDEFGHIJKLMNOPQRSTUVWXYZA";
			UnityEngine.Object.FindObjectOfType<CreateKey>().GenerateKey();
			Assert.Equal(MasterObject.OrgAlph, string.Concat(MasterObject.CorrectKey.OrderBy(c => c)));
			Assert.DoesNotContain(Enumerable.Range(0, 26), i => MasterObject.CorrectKey[i] == MasterObject.OrgAlph[i]);
		}
		Assert.Equal("BCD, A!", CrackObject.Convert("ABC, Z!", "BCDEFGHIJKLMNOPQRSTUVWXYZA"));
	}

	[Fact]
	public void PhrasesWrapAtThirtyAndTheAuthorGoesLast() {
		Assert.Equal("THE NIGHT IS DARKEST JUST".PadRight(30) + "BEFORE THE DAWN ", MasterObject.NewRespectSpacing("THE NIGHT IS DARKEST JUST BEFORE THE DAWN", 30));
		string full = Master.RespectSpacing("TIME IS MONEY*BENJAMIN FRANKLIN", 30);
		Assert.Equal(180, full.Length);
		Assert.StartsWith("TIME IS MONEY ", full);
		Assert.EndsWith("  BENJAMIN FRANKLIN", full);
		string[] puzzles = UnityEngine.Object.FindObjectOfType<PuzzleHolder>().Puzzle;
		Assert.Equal(192, puzzles.Length);
		Assert.All(puzzles, p => Assert.True(Master.RespectSpacing(p.Split('@')[0], 30).Length <= 180, p));
	}

	[Fact]
	public void AnswerSplitsFromTheAuthorAtTheFirstStar() {
		SuccessPanel panel = Master.successPanel;
		panel.SetText("A*B*C");
		Assert.Equal("A|B*C", panel.MyAnswer.text + "|" + panel.Author.text);
		panel.SetText("ONLY");
		Assert.Equal("ONLY|", panel.MyAnswer.text + "|" + panel.Author.text);
	}

	[Fact]
	public void NextUnsolvedWrapsWithinTheOpenSetAndGivesMinusOneWhenAllAreSolved() {
		MasterObject m = Master;
		m.CurrentPuzzleNumber = 95;
		Assert.Equal(0, m.NextUnsolved());
		for (int i = 0; i < 95; i++)
			m.pMan.AddToSolveds(i);
		Assert.Equal(-1, m.NextUnsolved());
		Assert.Contains("Puzzle: \n", Do("click Next"));
	}
}
