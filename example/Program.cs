using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameStart
{
    /// <summary>
    /// The start: does what Unity and the scene would. It builds the main scene, then plays one session
    /// with input it feeds: the title, Play, the first tap (run), two jumps, the fall into the gap, the die
    /// panel, game over and Home, printing the hero, the screens, the stars and the log at each step.
    /// </summary>
    static class Program
    {
        static Scene scene;
        static int logRead;

        static void Main()
        {
            Host.EchoLog = false;
            Scene.Restart();
            Console.WriteLine("Data path: " + Application.persistentDataPath);
            scene = new Scene().Activate();
            Host.Step(10);
            Report("the title");

            scene.Ui.UI5Title_Start_GameButton(scene.Button);
            Host.Step(30);
            Report("Play");

            Scene.Tap(Scene.ScreenCenter);
            Host.Step(40);
            Report("the first tap on the jump plane: the run starts");

            for (int jump = 1; jump <= 2; jump++)
            {
                Scene.Tap(Scene.ScreenCenter);
                Host.Step(10);
                Report($"tap {jump}: a jump, rising");
                Scene.StepUntil(() => scene.HeroBody.velocity.y < 0, 100);
                Report($"tap {jump}: falling");
                Scene.StepUntil(() => scene.Hero.IsGround, 100);
                Host.Step(5);
                Report($"tap {jump}: landed");
            }

            Scene.StepUntil(() => HeroMove.Die, 600);
            Report("the run into the gap: the hero dies");
            Scene.StepUntil(() => scene.Ui.ui7_GameOverUIObj.activeSelf, 300);
            Report("the die panel, then game over");

            scene.Ui.UI7GameOverUI_HomeButton(scene.Button);
            Host.Step(30);
            Report("Home");
        }

        static void Report(string step)
        {
            var hero = scene.Hero.transform.position;
            var screens = new Dictionary<string, GameObject>
            {
                ["title"] = scene.Ui.uI5_TitleObj, ["options"] = scene.Ui.uI4_OptionObj, ["select"] = scene.Ui.uI6SelectCharactorObj,
                ["die panel"] = scene.Ui.uI1_dieEffect_Obj, ["continue"] = scene.Ui.ui8_ContinueUIObj, ["game over"] = scene.Ui.ui7_GameOverUIObj,
                ["clear"] = scene.Ui.UI9clear_Obj, ["jump input"] = scene.Ui.jump_ImputObj,
            };
            string showing = string.Join(", ", screens.Where(s => s.Value.activeInHierarchy).Select(s => s.Key));
            Console.WriteLine($"== {step}");
            Console.WriteLine($"   hero x {hero.x:F2} y {hero.y:F2}; showing [{showing}]; stars {UiControl.star_Num_UI}; lives {PlayerTrans.PlayerLifeInTrans}");
            var lines = Host.Log.Skip(logRead).ToList();
            logRead = Host.Log.Count;
            foreach (var line in lines.GroupBy(l => l.Split('\n')[0]))
                Console.WriteLine("   log: " + line.Key + (line.Count() > 1 ? $"  (x{line.Count()})" : ""));
        }
    }
}
