// ObjectCombinationSign's scene: four stories of four steps; the story's picture (with its pulsing hint, for ImageFX)
// and word on top; four slots (HasImage), each with its images and words (a sequence of stories, each a sequence of
// "empty" then the steps) dropping in from above; the lock, the lives, the effects.
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void ObjectCombinationSign() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            // Element 0 of each story is its name, elements 1 to 4 are its steps, and the last
            // step repeats the name.
            string[][] stories = {
                new[] { "tree", "seed", "sprout", "sapling", "tree" },
                new[] { "hen", "egg", "cracked egg", "chick", "hen" },
                new[] { "butterfly", "tiny egg", "caterpillar", "cocoon", "butterfly" },
                new[] { "bread", "wheat", "flour", "dough", "bread" } };

            ObjectCombinationSign game = Scene.Add<ObjectCombinationSign>("ObjectCombinationSign");
            game.lifes = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.clickFX = Scene.Clip("clickFX");
            game.badFX = Scene.Clip("badFX");
            game.speechFX = new MultiDimensionalAudioclipArray[stories.Length];
            game.CorrectStarsFX = Scene.Effect<ParticleSystemCleaner>("Stars", prefabs);
            game.badStarFX = Scene.Effect<ParticleSystemCleaner>("BadStars", prefabs);

            // Each set gets one child per story, in story order, so child s lines up with
            // speechFX[s] and fx.imageSequence[s].
            game.GoodSet = Scene.Make("Story", null, 0, 8).AddComponent<ObjectSequence>();
            game.GoodWordSet = Scene.Make("StoryWord", null, 0, 1.6f).AddComponent<ObjectSequence>();
            ImageFX fx = Scene.Add<ImageFX>("ImageFX");
            fx.Sign = game;
            fx.imageSequence = new ObjectSequence[stories.Length];
            for (int s = 0; s < stories.Length; s++) {
                game.speechFX[s] = Scene.Clips(stories[s]);
                // Steps is given a single child here, so this sequence shows its only child, named
                // like "tree picture".
                fx.imageSequence[s] = Steps(stories[s][0], game.GoodSet.transform, stories[s][0] + " picture");
                fx.imageSequence[s].CurrentChild.AddComponent<DOTweenAnimation>();
                // The word sequence is not stored anywhere. It is reachable only as a child of
                // GoodWordSet.
                Steps(stories[s][0], game.GoodWordSet.transform, stories[s][0] + " word");
            }

            game.ColliderObjects = new GameObject[4];
            // Index 0 of TransformPosition is the story spot, and slot k is stored at k + 1.
            // bottomPositions[0] is never set and stays null, which keeps indexes 1 to 4 aligned
            // with the slots.
            game.TransformPosition = new GameObject[5];
            game.bottomPositions = new GameObject[5];
            game.Setts = new ObjectSequence[4];
            game.WordSetts = new ObjectSequence[4];
            game.TransformPosition[0] = Scene.Make("StorySpot", null, 0, 3);
            for (int k = 0; k < 4; k++) {
                // The slots are 4 apart: x = -6, -2, 2, 6.
                float x = -6 + 4 * k;
                game.ColliderObjects[k] = Scene.Box("Slot" + (k + 1), null, x, -1, 2.5f, 2.5f);
                game.ColliderObjects[k].AddComponent<HasImage>();
                game.TransformPosition[k + 1] = game.ColliderObjects[k];
                // Each drop point sits below its slot (y = -7 against -1). The image sets start
                // above the slots (y = 7), and the word sets start under them (y = -3) and
                // inactive.
                game.bottomPositions[k + 1] = Scene.Make("Drop" + (k + 1), null, x, -7);
                game.Setts[k] = Scene.Make("Images" + (k + 1), null, x, 7).AddComponent<ObjectSequence>();
                game.WordSetts[k] = Scene.Make("Words" + (k + 1), null, x, -3).AddComponent<ObjectSequence>();
                game.WordSetts[k].gameObject.SetActive(false);
                foreach (string[] story in stories) {
                    // The clone keeps story[0] as the sequence's name. Writing "empty" into the
                    // shared array would rename the story for every later slot and for stories
                    // itself. For example, the hen sequence holds "empty", "egg", "cracked egg",
                    // "chick", "hen" and shows "empty".
                    string[] steps = (string[])story.Clone();
                    steps[0] = "empty";
                    Steps(story[0], game.Setts[k].transform, steps);
                    Steps(story[0], game.WordSetts[k].transform, steps);
                }
            }
            // lacat[0] is the closed lock at (7, 3.5) and lacat[1] is the open lock at (7, 7).
            // effectPosition is the same object as lacat[0].
            game.lacat = new[] { Scene.Make("Lock", null, 7, 3.5f), Scene.Make("LockOpen", null, 7, 7) };
            game.effectPosition = game.lacat[0];
        }

        // A sequence of the given children showing the first.
        static ObjectSequence Steps(string name, Transform parent, params string[] children) {
            ObjectSequence steps = Scene.Sequence(name, parent, 0, 0, children);
            steps.setCurrentChildIndex(0);
            return steps;
        }
    }
}
