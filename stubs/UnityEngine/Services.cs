// Stand-in for Unity Gaming Services core (Unity.Services.Core): initialization with an environment name, no network.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Unity.Services.Core
{
    public enum ServicesInitializationState
    {
        Uninitialized,
        Initializing,
        Initialized
    }

    public class InitializationOptions
    {
        internal string environmentName;
    }

    public static class UnityServices
    {
        public static ServicesInitializationState State { get; internal set; }

        public static Task InitializeAsync(InitializationOptions options)
        {
            string name = options?.environmentName;
            if (string.IsNullOrEmpty(name))
                return Task.FromException(new ArgumentException("The environment name must not be empty.", nameof(options)));
            Debug.Log("Unity services initialized, environment: " + name);
            State = ServicesInitializationState.Initialized;
            return Task.CompletedTask;
        }
    }
}

namespace Unity.Services.Core.Environments
{
    public static class EnvironmentsOptionsExtensions
    {
        public static InitializationOptions SetEnvironmentName(this InitializationOptions self, string environmentName)
        {
            self.environmentName = environmentName;
            return self;
        }
    }
}
