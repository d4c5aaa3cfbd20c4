using System;
using System.IO;
using System.Linq;
using GTA;
using ScriptHookVDotNet;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LostMCClubhouseHeist.Tests
{
    /// <summary>
    /// A game in the stand-in host with the mod's three scripts loaded, driven by the host's own
    /// input commands.
    /// </summary>
    sealed class Play : IDisposable
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly Host Host;

        /// <param name="directory">Where the game runs from: the mod reads its settings there.</param>
        public Play(string directory = null)
        {
            Environment.CurrentDirectory = directory ?? AppDomain.CurrentDomain.BaseDirectory;
            Name.MAIN.take = 0;
            Name.MAIN.animsfinishedcheck = 0;
            Name.MAIN.MoneyAmmountTrolly = 0;
            OnTheGoLooting.trollygrabs.mainindex = -10;
            OnTheGoLooting.allgrabs.indexint = -10;
            Host = new Host(Output);
            Host.Load(typeof(Name.MAIN).Assembly);
        }

        public Play Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Host.Run(command);
            }
            return this;
        }

        public string Log => Output.ToString();

        public Ped Player => Game.Player.Character;

        /// <summary>The living peds other than the player.</summary>
        public Ped[] Guards => Host.Entities.OfType<Ped>().Where(p => p != Player && p.IsAlive).ToArray();

        public Prop[] Props(string model) => Host.Entities.OfType<Prop>().Where(p => p.Model == new Model(model)).ToArray();

        /// <summary>Walks up to the clubhouse and starts the heist: stage 2 has run, the title card is next.</summary>
        public Play StartHeist() => Do("tick 2", "goto 983.9 -106.3 74.35", "tick 1", "press Context", "tick 3");

        /// <summary>Starts the heist and lets the title card run out: looting is armed (stage 4).</summary>
        public Play ToLooting() => StartHeist().Do("tick 500");

        /// <summary>Places a trolley or stack away from the clubhouse and stands half a metre from it.</summary>
        public Play StandAt(string model) => Do("prop " + model + " 1000 0 0", "goto 1000 0.5 0", "tick 1");

        public void Dispose()
        {
            Assert.DoesNotContain("error:", Log);
        }
    }
}
