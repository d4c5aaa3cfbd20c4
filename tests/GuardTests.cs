/*
 * Xunit tests of EnemyPool, the group of guard peds. Each test builds a pool with one ped of a
 * single model per given distance, drives it by calling Update by hand, and checks three things:
 * how an alert spreads, how deaths are counted and their blips removed, and what Clear resets.
 */
using System.Linq;
using GTA;
using GTA.Math;
using LanviTec.Entity;
using Xunit;

namespace LostMCClubhouseHeist.Tests
{
    public class GuardTests
    {
        /// <summary>
        /// Each distance d becomes one ped at (d, 0, 0), so Pool(10f, 20f) gives two guards 10
        /// units apart on the X axis.
        /// </summary>
        static EnemyPool Pool(params float[] distances)
        {
            var pool = new EnemyPool();
            pool.AddRange(distances.Select(d => new EnemyPed(PedHash.Lost01GMY, new Vector3(d, 0f, 0f))).ToArray());
            return pool;
        }

        [Fact]
        public void OneGuardInCombatAlertsTheGroup()
        {
            using (var p = new Play())
            {
                EnemyPool pool = Pool(10f, 20f, 30f);
                pool.Update();
                Assert.False(pool.IsGroupAlerted);

                // Only the second guard is made to fight. The first Update after that raises the
                // group flag, and every guard is checked for combat only after one more Update.
                pool.ToList()[1].Handle.Task.FightAgainst(p.Player);
                pool.Update();
                Assert.True(pool.IsGroupAlerted);
                pool.Update();
                Assert.All(pool.ToList(), e => Assert.True(e.Handle.IsInCombatAgainst(p.Player)));
            }
        }

        [Fact]
        public void EachDeathIsCountedOnceAndItsBlipRemoved()
        {
            using (var p = new Play())
            {
                EnemyPool pool = Pool(10f, 20f);
                // The host's kill command with 1 sets the health of the nearest living non-player
                // ped to 0. That is the guard at X = 10.
                p.Do("kill 1");
                pool.Update();
                // The second Update must not count the same death again, so DeadCount stays at 1.
                // One of the two blips remains, so only the dead guard's blip is gone.
                pool.Update();
                Assert.Equal(1, pool.DeadCount);
                Assert.Single(p.Host.Blips);
                Assert.False(pool.IsGroupAllDead);
            }
        }

        [Fact]
        public void ClearRemovesTheGuardsAndStartsTheCountAgain()
        {
            using (var p = new Play())
            {
                EnemyPool pool = Pool(10f, 20f);
                pool.IsGroupAlerted = true;
                p.Do("kill 1");
                pool.Update();
                pool.Clear();
                Assert.DoesNotContain(p.Host.Entities.OfType<Ped>(), e => e != p.Player);
                Assert.Empty(p.Host.Blips);
                Assert.Equal(0, pool.DeadCount);
                Assert.False(pool.IsGroupAlerted);
                // Once Clear has removed every guard, an Update finds nothing left, so Count stays
                // 0.
                pool.Update();
                Assert.Equal(0, pool.Count);
            }
        }
    }
}
