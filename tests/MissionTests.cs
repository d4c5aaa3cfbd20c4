/*
 * Drives the heist mod through whole play sessions by feeding text commands to the host through
 * Play, then checks what the host records: blips, printed texts, markers, entities and native
 * calls. Each test builds its own Play, whose constructor resets the mod's static take and grab
 * counters, so every test starts from the same stage values. Most tests begin with StartHeist or
 * ToLooting, which supply the tick counts the stage sequence needs before anything is checked.
 */
using System.Linq;
using GTA;
using GTA.Math;
using Xunit;

namespace LostMCClubhouseHeist.Tests
{
    public class MissionTests
    {
        /// <summary>
        /// The respawn point the heist registers; it is used both to check the custom spawn and to
        /// check where a death during the fight puts the player.
        /// </summary>
        static readonly Vector3 Entrance = new Vector3(984.1196f, -106.0418f, 73.35314f);

        [Fact]
        public void TheBlipsPromptStartsTheHeist()
        {
            using (var p = new Play())
            {
                // Two ticks let the scripts run their first frames and place the start blip before
                // anything is checked.
                p.Do("tick 2");
                Assert.Contains(p.Host.Blips, b => b.Name == "Lost MC Clubhouse Heist");

                // This point is about one metre from Entrance, mostly in height, so it is well
                // inside the start radius.
                p.Do("goto 983.9 -106.3 74.35", "tick 1");
                Assert.Contains("help: Press ~INPUT_CONTEXT~ to start the Lost MC Clubhouse Heist", p.Host.Texts);

                p.Do("press Context", "tick 2");
                Assert.DoesNotContain(p.Host.Blips, b => b.Name == "Lost MC Clubhouse Heist");
                // Six living non-player peds after the prompt show that the setup has spawned the
                // first wave.
                Assert.Equal(6, p.Guards.Length);
            }
        }

        [Fact]
        public void FartherThanFiveMetresTheHeistDoesNotStart()
        {
            using (var p = new Play())
            {
                // At y = -100.3 the player is about 5.7 m from Entrance in y alone, so no prompt
                // is printed.
                p.Do("tick 2", "goto 983.9 -100.3 74.35", "tick 1");
                Assert.Empty(p.Host.Texts);

                p.Do("press Context", "tick 2");
                // Pressing Context out of range must not spawn guards or remove the start blip.
                Assert.Empty(p.Guards);
                Assert.Contains(p.Host.Blips, b => b.Name == "Lost MC Clubhouse Heist");
            }
        }

        [Fact]
        public void TheSetupSpawnsGuardsAndLootAndTheTitleCardArmsTheLooting()
        {
            using (var p = new Play())
            {
                p.StartHeist();
                Assert.Equal(6, p.Guards.Length);
                Assert.All(p.Guards, g =>
                {
                    Assert.NotNull(g.AttachedBlip);
                    Assert.Equal(Game.GenerateHash("GOON"), g.RelationshipGroup.Hash);
                    // Guards have no task yet and stay passive until the title card has run out.
                    Assert.Null(g.Task.LastTask);
                });
                // Coke stacks count towards the four loot stacks only when their Z is above zero,
                // so any placed at or below zero are left out of the total.
                int stacks = p.Props("h4_prop_h4_cash_stack_01a").Length + p.Props("h4_prop_h4_weed_stack_01a").Length;
                Assert.Equal(4, stacks + p.Props("h4_prop_h4_coke_stack_01a").Count(s => s.Position.Z > 0f));
                Assert.Equal(4, p.Props("imp_prop_impexp_coke_trolly").Length);
                Assert.Equal(4, p.Props("bkr_prop_weed_table_01b").Length);
                Assert.Equal(3, p.Props("v_ret_fh_shelf_01").Length);
                Assert.Contains("text: TAKE", p.Host.Texts);
                // Setup registers Entrance as the custom respawn point; only its X is compared.
                Assert.Equal(Entrance.X, LanviTec.Core.Respawn.CustomSpawn.X);
                // -10 is the value Play's constructor gives the grab indexes, and it holds until
                // the title card ends.
                Assert.Equal(-10, OnTheGoLooting.allgrabs.indexint);

                // After 500 ticks the title card has run out, both grab indexes move from -10 to 0
                // to arm looting, and every guard is set to fight.
                p.Do("tick 500");
                Assert.Contains("subtitle: Search the ~y~Lost Mc Clubhouse~w~ for ~g~Loot.", p.Host.Texts);
                Assert.Equal(0, OnTheGoLooting.allgrabs.indexint);
                Assert.Equal(0, OnTheGoLooting.trollygrabs.mainindex);
                Assert.All(p.Guards, g => Assert.Equal("FightAgainst", g.Task.LastTask));
            }
        }

        [Fact]
        public void TheTakeBarShowsTheTakeEveryFrameOfTheHeist()
        {
            using (var p = new Play())
            {
                p.Do("tick 2");
                Assert.DoesNotContain("text: TAKE", p.Host.Texts);

                p.ToLooting();
                // Setting the take directly shows that the bar prints whatever value is current,
                // after ESDOLLA.
                Name.MAIN.take = 4321;
                // Texts are checked per frame, so three frames in a row prove that the bar is
                // drawn on each one.
                for (int i = 0; i < 3; i++)
                {
                    p.Do("tick 1");
                    Assert.Contains("text: TAKE", p.Host.Texts);
                    Assert.Contains("text: ESDOLLA 4321", p.Host.Texts);
                }
            }
        }

        [Fact]
        public void TheBasementDoorTakesThePlayerInAndOut()
        {
            using (var p = new Play())
            {
                p.StartHeist().Do("goto 973.8898 -101.4782 74.84933", "tick 1");
                // The marker sits one metre below the goto point, and the player returns to that
                // same spot on leaving the basement.
                Assert.Contains(p.Host.Markers, m => m.DistanceTo(new Vector3(973.8898f, -101.4782f, 73.84933f)) < 0.01f);
                Assert.Contains("help: Press ~INPUT_CONTEXT~ to enter the basement", p.Host.Texts);

                p.Do("press Context", "tick 2");
                // Entering teleports the player to the basement point, and the 0.01 m tolerance
                // covers float rounding.
                Assert.True(p.Player.Position.DistanceTo(new Vector3(844.134f, -3004.972f, -45.39998f)) < 0.01f);

                p.Do("goto 844.134 -3004.972 -44.39998", "tick 1");
                Assert.Contains(p.Host.Markers, m => m.DistanceTo(new Vector3(844.134f, -3004.972f, -45.39998f)) < 0.01f);
                Assert.Contains("help: Press ~INPUT_CONTEXT~ to exit the basement.", p.Host.Texts);

                p.Do("press Context", "tick 2");
                Assert.True(p.Player.Position.DistanceTo(new Vector3(973.8898f, -101.4782f, 73.84933f)) < 0.01f);
            }
        }

        [Fact]
        public void TheSecondWaveMustAllDieThenLeavingPaysTheTakeOnce()
        {
            using (var p = new Play())
            {
                p.ToLooting();
                Ped[] firstWave = p.Guards;
                Name.MAIN.take = 50000;
                // These two values, together with the move to the point below, bring on the second
                // wave.
                Name.MAIN.animsfinishedcheck = 1;
                p.Do("tick 2", "goto 982.2411 -103.7076 74.84872", "tick 2");
                // The first wave is deleted rather than killed, so Exists is false, and ten new
                // guards replace it.
                Assert.All(firstWave, g => Assert.False(g.Exists()));
                Assert.Equal(10, p.Guards.Length);
                Assert.All(p.Guards, g => Assert.Equal("FightAgainst", g.Task.LastTask));

                // Killing nine of the ten leaves one alive, so the clear-the-area objective still
                // holds. The last kill switches the objective to leaving.
                p.Do("kill 9", "tick 2");
                Assert.Contains("subtitle: Clear the area of ~r~Lost MC Bikers.", p.Host.Texts);

                p.Do("kill 1", "tick 2");
                Assert.Contains("subtitle: Leave the area.", p.Host.Texts);

                // x = 1120 is about 136 m east of Entrance, which is still inside the area, so the
                // objective stays the same.
                p.Do("goto 1120 -103.7 74.8", "tick 2");
                Assert.Contains("subtitle: Leave the area.", p.Host.Texts);

                // At x = 1200, about 216 m out, the player has left. After 100 ticks the payout
                // has been requested, but no money has been added yet.
                p.Do("goto 1200 -103.7 74.8", "tick 100");
                Assert.Equal(0, Game.Player.Money);
                // A native hash given by its raw 64-bit value; the call must carry the take,
                // 50000, as its first argument.
                var cashStep = unchecked((GTA.Native.Hash)(-4336821193739516250L));
                Assert.Contains(p.Host.Calls, c => c.Key == cashStep && c.Value[0].ToString() == "50000");

                // A thousand more ticks later the money has been added and the take bar is gone.
                p.Do("tick 1000");
                Assert.Equal(50000, Game.Player.Money);
                Assert.DoesNotContain("text: TAKE", p.Host.Texts);

                // A further 200 ticks leave the money unchanged, so the take is paid only once.
                p.Do("tick 200");
                Assert.Equal(50000, Game.Player.Money);
            }
        }

        [Fact]
        public void ADeathInTheFightRespawnsAtTheEntrance()
        {
            using (var p = new Play())
            {
                // A death while looting is caught, and the player is revived at Entrance facing
                // the set heading.
                p.ToLooting().Do("goto 990 -95 74.8", "die", "tick 2");
                Assert.True(p.Player.IsAlive);
                Assert.True(p.Player.Position.DistanceTo(Entrance) < 0.01f);
                Assert.Equal(35.8966f, p.Player.Heading);
            }
        }

        [Fact]
        public void BeforeTheHeistADeathIsTheGamesOwn()
        {
            using (var p = new Play())
            {
                // Ten ticks after a death with no heist running, the player is still dead, so the
                // mod's respawn is not active before the start.
                p.Do("tick 2", "die", "tick 10");
                Assert.True(p.Player.IsDead);
            }
        }

        [Fact]
        public void UnloadingRemovesWhatTheScriptsMadeAndRestoresHudAndAudio()
        {
            using (var p = new Play())
            {
                // The trolley is placed at x = 1000, away from the clubhouse, and six ticks let
                // the grab begin.
                p.ToLooting().StandAt("imp_prop_impexp_coke_trolly").Do("press Context", "tick 6");
                Prop trolley = p.Props("imp_prop_impexp_coke_trolly").Single(t => t.Position.X == 1000f);
                // Calls made before the abort are skipped, so only the cleanup's calls are
                // searched.
                int calls = p.Host.Calls.Count;

                p.Host.Abort();
                // After Abort, only the player and the test's own trolley remain; the scripts'
                // peds, props and blips are gone.
                Assert.Equal(new Entity[] { p.Player, trolley }, p.Host.Entities.ToArray());
                Assert.Empty(p.Host.Blips);
                var after = p.Host.Calls.Skip(calls).ToList();
                // Cleanup turns the HUD back on and clears the flag that disables wanted music.
                Assert.Contains(after, c => c.Key == GTA.Native.Hash.DISPLAY_HUD && c.Value[0].ToString() == "True");
                Assert.Contains(after, c => c.Key == GTA.Native.Hash.SET_AUDIO_FLAG && c.Value[0].ToString() == "WantedMusicDisabled" && c.Value[1].ToString() == "False");
            }
        }
    }
}
