using System;
using System.IO;
using System.Linq;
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

        public Play()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Name.MAIN.take = 0;
            Name.MAIN.animsfinishedcheck = 0;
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

        public void Dispose()
        {
            Assert.DoesNotContain("error:", Log);
        }
    }
}
