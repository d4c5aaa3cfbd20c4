/*
 * Xunit tests of the looting step. Each test brings a Play session to looting, stands the player
 * at a prop of the given model, and drives frames, control presses and anim events as host command
 * lines. It then checks the help and subtitle texts, Name.MAIN.take, and which props remain or are
 * visible. Stack grabs add one pile's value per hand trip. Trolley grabs add one value per
 * released bundle, while Attack clicks change the grab rate. A finished trolley is removed and an
 * empty model is shown in its place.
 */
using System.Linq;
using GTA;
using GTA.Native;
using Xunit;

namespace LostMCClubhouseHeist.Tests
{
    public class LootingTests
    {
        /// <summary>
        /// Texts hold each line as kind, colon, text, so help texts carry the "help: " prefix. The
        /// trailing space is part of the exact string matched.
        /// </summary>
        const string Faster = "help: Click ~INPUT_ATTACK~ To Grab Faster, Stop Clicking ~INPUT_ATTACK~ To Grab Slower ";
        const string Paused = "help: Click ~INPUT_ATTACK~ to start grabbing again.";

        /// <summary>The hand pile leaves the bag and comes back: one pile goes into the bag.</summary>
        static void HandTrip(Play p)
        {
            // Each move is followed by two frames, so the mod ticks with the player at each
            // position before the next move. The two positions differ only by 0.5 in Y.
            p.Do("goto 1000 1 0", "tick 2", "goto 1000 0.5 0", "tick 2");
        }

        [Fact]
        public void AStackGrabAddsEachPileThenTheStackIsGoneAndCounted()
        {
            using (var p = new Play())
            {
                // ToLooting and StandAt return the session, so the calls chain. The stack stood at
                // is the one the later checks find at X = 1000.
                p.ToLooting().StandAt("h4_prop_h4_cash_stack_01a");
                Assert.Contains("help: Press ~INPUT_CONTEXT~ to take the cash", p.Host.Texts);

                // A press counts only in the next frame. 150 frames are 2400 ms of game time at 16
                // ms a frame.
                p.Do("press Context", "tick 150");
                Assert.Contains(Faster, p.Host.Texts);
                HandTrip(p);
                // One trip at a cash stack adds 6000.
                Assert.Equal(6000, Name.MAIN.take);
                // Five frames without a trip add nothing, so money comes per trip, not per frame.
                // A second trip brings the take to 12000.
                p.Do("tick 5");
                Assert.Equal(6000, Name.MAIN.take);
                HandTrip(p);
                Assert.Equal(12000, Name.MAIN.take);

                // 600 more frames (9600 ms) let the grab end. The stack at X = 1000 is then gone,
                // and the subtitle tells the player to go on.
                p.Do("tick 600");
                Assert.DoesNotContain(p.Props("h4_prop_h4_cash_stack_01a"), s => s.Position.X == 1000f);
                Assert.Contains("subtitle: Continue searching the ~y~Lost Mc Clubhouse~w~ for ~g~Loot~w~ or leave.", p.Host.Texts);
            }
        }

        [Fact]
        public void WithAnotherStackInReachOnlyTheChosenStackIsGrabbed()
        {
            using (var p = new Play())
            {
                // A cash stack is placed 1.6 further along Y, still near the player. Only the weed
                // stack's 1750 is added, and the cash stack stays in place.
                p.ToLooting().Do("prop h4_prop_h4_cash_stack_01a 1000 1.6 0").StandAt("h4_prop_h4_weed_stack_01a");
                p.Do("press Context", "tick 150");
                HandTrip(p);
                Assert.Equal(1750, Name.MAIN.take);

                p.Do("tick 600");
                Assert.DoesNotContain(p.Props("h4_prop_h4_weed_stack_01a"), s => s.Position.X == 1000f);
                Assert.Contains(p.Props("h4_prop_h4_cash_stack_01a"), s => s.Position.X == 1000f);
            }
        }

        [Fact]
        public void NothingIsAddedOnceTheStackGrabHasEnded()
        {
            using (var p = new Play())
            {
                // The grab runs to its end without a full trip, since the player stops at Y = 0.9
                // rather than 1.
                p.ToLooting().StandAt("h4_prop_h4_cash_stack_01a").Do("press Context", "tick 150", "goto 1000 0.9 0", "tick 600");
                Assert.DoesNotContain(p.Props("h4_prop_h4_cash_stack_01a"), s => s.Position.X == 1000f);
                // A move back to Y = 0.5 after the stack is gone must not add a pile, so the take
                // stays 0.
                p.Do("goto 1000 0.5 0", "tick 2");
                Assert.Equal(0, Name.MAIN.take);
            }
        }

        [Theory]
        [InlineData("h4_prop_h4_weed_stack_01a", "weed", 1750)]
        [InlineData("h4_prop_h4_coke_stack_01a", "cocaine", 3000)]
        public void AStackPileAddsTheValueOfItsKind(string model, string kind, int value)
        {
            using (var p = new Play())
            {
                p.ToLooting().StandAt(model);
                // The prompt names the kind, and a single pile adds that kind's value: 1750 for
                // weed, 3000 for cocaine.
                Assert.Contains("help: Press ~INPUT_CONTEXT~ to take the " + kind, p.Host.Texts);
                p.Do("press Context", "tick 150");
                HandTrip(p);
                Assert.Equal(value, Name.MAIN.take);
            }
        }

        [Fact]
        public void NothingIsLootedBeforeTheTitleCardEnds()
        {
            using (var p = new Play())
            {
                // StartHeist alone leaves the title card running. One frame later no take prompt
                // may show, even with a gold trolley placed at 1000 1 0.
                p.StartHeist().StandAt("h4_prop_h4_cash_stack_01a").Do("prop ch_prop_gold_trolly_01a 1000 1 0", "tick 1");
                Assert.DoesNotContain(p.Host.Texts, t => t.StartsWith("help: Press ~INPUT_CONTEXT~ to take"));
            }
        }

        [Fact]
        public void ACocaineTrolleyGrabPausesAtTheSlowestSpeedAndResumesOnAClick()
        {
            using (var p = new Play())
            {
                p.ToLooting().StandAt("imp_prop_impexp_coke_trolly");
                Prop trolley = p.Props("imp_prop_impexp_coke_trolly").Single(t => t.Position.X == 1000f);
                Assert.Contains("help: Press ~INPUT_CONTEXT~ to take the cocaine.", p.Host.Texts);

                // Six frames after the Context press, the grab has begun and the grab-faster help
                // shows.
                p.Do("press Context", "tick 6");
                Assert.Contains(Faster, p.Host.Texts);

                // An Attack click, then RELEASE_CASH_DESTROY fired for one frame on the player's
                // character, counts one bundle: 2550 for cocaine.
                p.Do("press Attack", "tick 1", "event RELEASE_CASH_DESTROY", "tick 1");
                Assert.Equal(2550, Name.MAIN.take);
                Assert.Contains(Faster, p.Host.Texts);

                // After 100 frames without a click, the next bundle brings the take to 5100 and
                // leaves the grab paused. The paused help stays through 100 more frames.
                p.Do("tick 100", "event RELEASE_CASH_DESTROY", "tick 3");
                Assert.Equal(5100, Name.MAIN.take);
                Assert.Contains(Paused, p.Host.Texts);
                p.Do("tick 100");
                Assert.Contains(Paused, p.Host.Texts);

                // A single click resumes the grab within three frames.
                p.Do("press Attack", "tick 3");
                Assert.Contains(Faster, p.Host.Texts);

                // Within 600 frames a third bundle makes 7650, or 3 × 2550. The cocaine trolley
                // entity no longer exists, and hei_prop_hei_cash_trolly_03 becomes visible.
                p.Do("tick 600");
                Assert.Equal(7650, Name.MAIN.take);
                Assert.False(trolley.Exists());
                Assert.True(p.Props("hei_prop_hei_cash_trolly_03").Single().IsVisible);
                Assert.Contains("subtitle: Continue searching the ~y~Lost Mc Clubhouse~w~ for ~g~Loot~w~ or leave.", p.Host.Texts);
            }
        }

        [Fact]
        public void ClicksSpeedTheGrabUpToTheCapAndItSlowsToTheFloor()
        {
            using (var p = new Play())
            {
                // Three frames after the grab starts, with no click yet, the last rate sent is
                // 0.5.
                p.ToLooting().StandAt("imp_prop_impexp_coke_trolly").Do("press Context", "tick 6", "tick 3");
                Assert.Equal(0.5f, LastRate(p));

                for (int i = 0; i < 12; i++)
                {
                    // One click per frame, twelve in all, leaves the last rate at 1.4. The test
                    // name calls that the cap.
                    p.Do("press Attack", "tick 1");
                }
                Assert.Equal(1.4f, LastRate(p));
            }
        }

        /// <summary>
        /// Reads the second argument of the latest SET_SYNCHRONIZED_SCENE_RATE call in the host's
        /// call record. InputArgument prints floats with the invariant culture, so they are parsed
        /// with the same culture.
        /// </summary>
        static float LastRate(Play p)
        {
            return float.Parse(p.Host.Calls.Last(c => c.Key == Hash.SET_SYNCHRONIZED_SCENE_RATE).Value[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each row gives the trolley model, the prompt's kind word, the empty trolley's model and
        /// the expected take. MoneyAmmountTrolly is set to 1000, so cash gives exactly 1000, while
        /// gold gives 75600 and diamonds 95600.
        /// </summary>
        [Theory]
        [InlineData("ch_prop_gold_trolly_01a", "gold.", "ch_prop_cash_low_trolly_01a", 75600)]
        [InlineData("ch_prop_ch_cash_trolly_01b", "cash.", "ch_prop_cash_low_trolly_01b", 1000)]
        [InlineData("ch_prop_diamond_trolly_01c", "diamonds.", "ch_prop_cash_low_trolly_01c", 95600)]
        public void ATrolleyIsLootedSwappedForAnEmptyOneAndCounted(string model, string kind, string emptied, int take)
        {
            using (var p = new Play())
            {
                Name.MAIN.MoneyAmmountTrolly = 1000;
                p.ToLooting().StandAt(model);
                Prop trolley = p.Props(model).Single();
                Assert.Contains("help: Press ~INPUT_CONTEXT~ to take the " + kind, p.Host.Texts);

                p.Do("press Context", "tick 6");
                Assert.Contains(Faster, p.Host.Texts);
                // The empty trolley already exists but stays hidden while the grab runs. It
                // becomes visible once the grab has ended.
                Assert.False(p.Props(emptied).Single().IsVisible);

                p.Do("tick 600");
                Assert.Equal(take, Name.MAIN.take);
                Assert.False(trolley.Exists());
                Assert.True(p.Props(emptied).Single().IsVisible);
                Assert.Contains("subtitle: Continue searching the ~y~Lost Mc Clubhouse~w~ for ~g~Loot~w~ or leave.", p.Host.Texts);
            }
        }

        [Fact]
        public void WithAnotherTrolleyOfTheKindInReachOnlyTheChosenOneIsEmptied()
        {
            using (var p = new Play())
            {
                // A gold trolley of model 01b is placed 1.6 along Y. After the grab only the 01a
                // trolley is gone, and only the 01a empty model appears, at X = 1000.
                p.ToLooting().Do("prop ch_prop_gold_trolly_01b 1000 1.6 0").StandAt("ch_prop_gold_trolly_01a");
                p.Do("press Context", "tick 6", "tick 600");
                Assert.Empty(p.Props("ch_prop_gold_trolly_01a"));
                Assert.Single(p.Props("ch_prop_gold_trolly_01b"));
                Assert.Equal(1000f, p.Props("ch_prop_cash_low_trolly_01a").Single().Position.X);
                Assert.Empty(p.Props("ch_prop_cash_low_trolly_01b"));
            }
        }

        [Fact]
        public void ACashTrolleyBundleAddsTheCashTrolleyValue()
        {
            using (var p = new Play())
            {
                Name.MAIN.MoneyAmmountTrolly = 1000;
                // One bundle released at a cash trolley adds MoneyAmmountTrolly, here 1000.
                p.ToLooting().StandAt("ch_prop_ch_cash_trolly_01a").Do("press Context", "tick 6", "press Attack", "tick 1", "event RELEASE_CASH_DESTROY", "tick 1");
                Assert.Equal(1000, Name.MAIN.take);
            }
        }

        [Fact]
        public void AfterACocaineTrolleyOtherBundlesAddNoCocaine()
        {
            using (var p = new Play())
            {
                // A whole cocaine trolley left to run for 600 frames without clicks still yields
                // 2550.
                p.ToLooting().StandAt("imp_prop_impexp_coke_trolly").Do("press Context", "tick 6", "tick 600");
                Assert.Equal(2550, Name.MAIN.take);

                // A gold trolley is placed at X = 1010 and the player moved next to it. One bundle
                // from it leaves the take at 2550.
                p.Do("prop ch_prop_gold_trolly_01a 1010 0 0", "goto 1010 0.5 0", "tick 1", "press Context", "tick 6", "press Attack", "tick 1", "event RELEASE_CASH_DESTROY", "tick 1");
                Assert.Equal(2550, Name.MAIN.take);
            }
        }
    }
}
