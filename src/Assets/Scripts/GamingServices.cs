/*
 * Initializes Unity Gaming Services when the object starts, using the environment name set on the
 * component, and logs any failure instead of rethrowing it.
 */
using System;
using UnityEngine;
using Unity.Services.Core;

using Unity.Services.Core.Environments;

public class GamingServices : MonoBehaviour
{
    public string environment = "production";

    async void Start()
    {
        try {
            var options = new InitializationOptions()
                .SetEnvironmentName(environment);

            await UnityServices.InitializeAsync(options);
        } catch (Exception exception) {
            // An error occurred during services initialization.
            Debug.LogError(exception.ToString());
        }
    }

}
