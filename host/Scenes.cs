/*
 * Builds the intro and character select scenes; Game is built in the other part of this class.
 * Each method makes a canvas, the script that runs the scene, and the labels, buttons and sprites
 * that script reads. It ties button clicks to the script's methods with lambdas that pass a fixed
 * argument.
 */
using UnityEngine;
using UnityEngine.UI;
using static Host.Make;

namespace Host
{
    /// <summary>The game's three scenes, built in code in place of Unity's scene files: 0 intro,
    /// 1 character select, 2 the game. Every field that the scripts use is wired here.</summary>
    public static partial class Scenes
    {
        public static void Intro()
        {
            Transform canvas = Go("Canvas").transform;
            var title = Label("Title", canvas, "SURVIVAL").gameObject.AddComponent<UI_Scale>();
            title.ScaleType = 3;
            // The title scales toward 1.1 in x and y over one second.
            title.TargetScale = new Vector3(1.1f, 1.1f, 1);
            title.ScaleTime = 1;

            var intro = Go("Intro").AddComponent<IntroMng>();
            intro.scoreText = Label("Best", canvas);
            intro.rankText = Label("Rank", canvas);
            intro.wrankText = Label("Weekly", canvas);
            intro.bjText = Label("Gems", canvas);
            intro.buttonSound = Sound("button");
            intro.bgm = Sound("intro bgm");
            intro.banner = Prefab(Go("banner"));
            // New game calls ButtonClick(0) and continue calls ButtonClick(1); the continue
            // button's object is kept on the script.
            Make.Button("NewGame", canvas, () => intro.ButtonClick(0));
            intro.continueButton = Make.Button("Continue", canvas, () => intro.ButtonClick(1)).gameObject;
            Make.Button("Ranking", canvas, intro.RankingUI);
            // The exit panel starts hidden, and ExitYesNo gets true from Yes and false from No.
            GameObject exit = Hidden("ExitPanel", canvas);
            Label("ExitText", exit.transform, "EXIT GAME?");
            Make.Button("ExitYes", exit.transform, () => intro.ExitYesNo(true));
            Make.Button("ExitNo", exit.transform, () => intro.ExitYesNo(false));
            intro.pauseOBject = exit;
        }

        public static void Select()
        {
            Transform canvas = Go("Canvas").transform;
            GameObject root = Go("Select");
            var select = root.AddComponent<SelectCharacter>();
            root.AddComponent<AudioSource>();
            select.soundClips = new[] { Sound("move"), Sound("select") };
            select.selectButton = Make.Button("SelectButton", canvas);
            select.selectImgae = select.selectButton.GetComponent<Image>();
            select.leftButton = Make.Button("LeftButton", canvas);
            select.rightButton = Make.Button("RightButton", canvas);
            select.LockButton = Make.Button("LockButton", canvas);
            select.charactText = Label("Bonus", canvas);
            select.bjText = Label("Gems", canvas);
            select.characterObj = Go("Characters");
            // Nine character sprites, character0 to character8, spaced 0.5 apart from x 0 to 4
            // under Characters.
            for (int i = 0; i < 9; i++) Art(Go("Character" + i, select.characterObj.transform, i * 0.5f), "character" + i);
        }
    }
}
