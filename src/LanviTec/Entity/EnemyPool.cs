/*
 * Keeps a list of EnemyPed objects and, on each Update call, counts new deaths and spreads
 * alertness across the group. When any single member detects the player, IsGroupAlerted is set,
 * and from then on every member is forced into the alerted state each time Update runs. Clear
 * disposes every ped and resets the shared state so the pool can be refilled.
 */
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.UI;
using GTA.Native;
using GTA.Math;

namespace LanviTec.Entity
{
    public class EnemyPool
    {
        public bool IsGroupAlerted { get; set; }
        /// <summary>
        /// True for an empty pool as well.
        /// </summary>
        public bool IsGroupAllDead => _pool.All(p => p.IsDead);
        public int Count => _pool.Count;
        public int DeadCount { get; private set; }
        List<EnemyPed> _pool = new List<EnemyPed>();

        /// <summary>
        /// Returns the internal list itself, so changes made through it alter the pool.
        /// </summary>
        public List<EnemyPed> ToList()
        {
            return _pool;
        }

        public void Update()
        {
            if(_pool.Count > 0)
            {
                foreach(var e in _pool.ToList())
                {
                    // A dead ped whose blip is still present has not been counted yet; deleting
                    // and nulling the blip marks it as counted, so each death raises DeadCount
                    // once.
                    if ((e.Blip != null) && e.IsDead)
                    {
                        DeadCount++;
                        e.Blip?.Delete();
                        e.Blip = null;
                    }

                    // With enemies A, B, C where only B detects the player, C is alerted later in
                    // the same pass and A on the next Update call.
                    if (IsGroupAlerted)
                    {
                        e.IsAlerted = true;
                    }

                    // An enemy has detected the player if it has clear line of sight ahead to the
                    // player, is already in combat with the player, or reports alertness 1 or 3.
                    if (Function.Call<bool>(Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY_IN_FRONT, e.Handle, Game.Player.Character) ||
                        e.Handle.IsInCombatAgainst(Game.Player.Character) ||
                        Function.Call<int>(Hash.GET_PED_ALERTNESS, e.Handle) == 1 || 
                        Function.Call<int>(Hash.GET_PED_ALERTNESS, e.Handle) == 3
                        )
                    {
                        e.IsAlerted = true;
                        IsGroupAlerted = true;
                    }
                }
            }
        }
        

        public void Add(EnemyPed enemyPed)
        {
            _pool.Add(enemyPed);
        }

        public void AddRange(params EnemyPed[] enemyPeds)
        {
            foreach(var e in enemyPeds)
            {
                _pool.Add(e);
            }
        }

        public void Remove(EnemyPed enemyPed)
        {
            // Only removes the entry; the ped and its blip stay in the game and DeadCount is
            // unchanged.
            _pool.Remove(enemyPed);
        }

        public void Clear()
        {
            if(_pool.Count > 0)
            {
                foreach (var e in _pool.ToList())
                {
                    e.Dispose();
                }
            }
            _pool.Clear();
            IsGroupAlerted = false;
            DeadCount = 0;
        }
    }
}
