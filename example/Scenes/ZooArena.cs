// ZooArena's scene: the top card (brought by the hand) and five bottom cards, each a sequence of twenty animal cards
// with their stats (ZooInformation: speed, weight, height, lifespan); a card's children are its four stat
// highlights, its picture, its info and two layers. The spoken stats, the relisten button, the lives, the effects.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        /// <summary>
        /// The order here fixes each stat's index everywhere in the scene: for the highlight names,
        /// for zooInformation and for the speech clips.
        /// </summary>
        static readonly string[] zooStats = { "speed", "weight", "height", "lifespan" };
        /// <summary>
        /// There are twenty rows, each an animal name and its four stats in zooStats order. The
        /// row's position becomes the card's child index in every deck.
        /// </summary>
        static readonly (string, int[])[] zooAnimals = {
            ("cheetah", new[] { 110, 50, 80, 12 }), ("lion", new[] { 80, 190, 120, 14 }), ("elephant", new[] { 40, 6000, 330, 65 }),
            ("giraffe", new[] { 60, 1200, 550, 25 }), ("zebra", new[] { 65, 380, 140, 25 }), ("hippo", new[] { 30, 1500, 150, 45 }),
            ("rhino", new[] { 50, 2300, 180, 40 }), ("gorilla", new[] { 40, 160, 170, 40 }), ("kangaroo", new[] { 70, 85, 180, 20 }),
            ("bear", new[] { 55, 400, 200, 25 }), ("wolf", new[] { 65, 45, 85, 13 }), ("fox", new[] { 50, 8, 40, 5 }),
            ("rabbit", new[] { 55, 2, 25, 9 }), ("tortoise", new[] { 1, 250, 70, 150 }), ("camel", new[] { 65, 600, 210, 45 }),
            ("panda", new[] { 30, 110, 90, 20 }), ("ostrich", new[] { 70, 120, 250, 45 }), ("penguin", new[] { 10, 30, 110, 20 }),
            ("crocodile", new[] { 30, 500, 60, 70 }), ("monkey", new[] { 55, 10, 60, 25 }) };

        public static void ZooArena() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            ZooArenaNewGameScript game = Scene.Add<ZooArenaNewGameScript>("ZooArena");
            game.lifes = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.clickFX = Scene.Clip("clickFX");
            game.equalFXsound = Scene.Clip("equalFX");
            // The speech clips follow zooStats, so clip s is the spoken name of stat s.
            game.speechFX = Scene.Clips(zooStats).elements;
            game.relistenButton = Scene.Box("Relisten", null, -7.5f, 0);
            game.goodFx = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badFx = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.equalFX = Scene.Effect<ParticleSystemCleaner>("EqualEffect", prefabs);

            // The hand is placed at (-3, 8.3), just above the top card at (-3, 8).
            game.Hand = Scene.Make("Hand", null, -3, 8.3f);
            game.topCardSequence = ZooDeck("TopCard", null, -3, 8);
            game.SelectedCardPositionGO = Scene.Make("SelectedCardPosition", null, 3, 2.7f).transform;
            // The bottom cards share one parent at y -9. Moving that parent moves all five cards,
            // which sit at local x -6 to 6 in steps of 3.
            game.bottomCards = Scene.Make("BottomCards", null, 0, -9);
            game.cardsColliders = new ObjectSequence[5];
            for (int i = 0; i < 5; i++) {
                game.cardsColliders[i] = ZooDeck("Card" + i, game.bottomCards.transform, -6 + 3 * i, 0);
                // The 2.5 by 3 collider is what Session's click needs to pick a bottom card.
                game.cardsColliders[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2.5f, 3);
            }
            // Both fields refer to the same array object, not two copies.
            game.bottomCardSequence = game.cardsColliders;
        }

        // The twenty animal cards; a card's stat highlights (children 0-3, named with their values) start hidden.
        static ObjectSequence ZooDeck(string name, Transform parent, float x, float y) {
            GameObject deck = Scene.Make(name, parent, x, y);
            // Cards are added in table order, so a card's child index equals its row, e.g.
            // elephant is 2 and monkey is 19.
            foreach ((string animal, int[] stats) in zooAnimals) {
                GameObject card = Scene.Make(animal, deck.transform);
                // The array holds five ints: the four stats in zooStats order, then a trailing 0.
                card.AddComponent<ZooInformation>().zooInformation = new[] { stats[0], stats[1], stats[2], stats[3], 0 };
                for (int s = 0; s < 4; s++)
                    Scene.Make(zooStats[s] + " " + stats[s], card.transform, 0, 1 - 0.5f * s).SetActive(false);
                // Added after the highlights, the layers take child indices 4 to 7: picture, info,
                // frame, shadow.
                foreach (string layer in new[] { "picture", "info", "frame", "shadow" })
                    Scene.Make(layer, card.transform);
            }
            return deck.AddComponent<ObjectSequence>();
        }
    }
}
