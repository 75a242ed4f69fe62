/*
 * Loads and saves process options as JSON, preferring a copy in the user's application-data
 * MagFlux folder over the given path. The parameterless constructor sets defaults. The file
 * constructor reads the first file that exists by deserializing it into a temporary instance and
 * copying every property across. Update writes the current state back to both locations.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxConfig
{
    public class ProcessConfig
    {
        /// <summary>
        /// If the JSON has no ProductionMode key, Populate makes loading set it to true.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [System.ComponentModel.DefaultValue(true)]
        public bool ProductionMode { get; set; } = true;

        public ProcessConfig()
        {
            UseRegisterWatchService = false;
            UseErrorLogger = false;
            AutoUpdateFiles = false;
            ProductionMode = true;
        }

        public ProcessConfig(string file)
        {
            string pFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MagFlux", file);
            if (!File.Exists(pFile))
            {
                // Path.Combine with one argument returns the name unchanged, so this falls back to
                // the path as given, relative to the working directory unless it is absolute.
                pFile = Path.Combine(file);
                if (!File.Exists(pFile))
                {
                    // If neither file exists, ProductionMode stays true from its initializer and
                    // the other properties stay false or null.
                    UseRegisterWatchService = false;
                    UseErrorLogger = false;
                    return;
                }
            }
            using (StreamReader pReader = new StreamReader(pFile))
            {
                ProcessConfig pConfig = JsonConvert.DeserializeObject<ProcessConfig>(pReader.ReadToEnd());
                UseRegisterWatchService = pConfig.UseRegisterWatchService;
                RegisterWatchServiceUrl = pConfig.RegisterWatchServiceUrl;
                UseMinMaxCheck = pConfig.UseMinMaxCheck;
                UseErrorLogger = pConfig.UseErrorLogger;
                ErrorLoggerServiceUrl = pConfig.ErrorLoggerServiceUrl;
                UseCalibrationLogger = pConfig.UseCalibrationLogger;
                CalibrationLoggerServiceUrl = pConfig.CalibrationLoggerServiceUrl;
                AutoUpdateFiles = pConfig.AutoUpdateFiles;
                ProductionMode = pConfig.ProductionMode;
            }
        }

        public void Update(string file)
        {
            // Update in application data
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MagFlux"));
            // The application-data copy is written first. The file constructor reads that copy
            // first, so a later load finds it even if the local write below throws.
            File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MagFlux", file), JsonConvert.SerializeObject(this));
            // Update in local file
            File.WriteAllText(file, JsonConvert.SerializeObject(this));
        }

        public bool UseRegisterWatchService { get; set; }

        public string RegisterWatchServiceUrl { get; set; }

        public bool UseMinMaxCheck { get; set; }

        public bool UseErrorLogger { get; set; }

        public string ErrorLoggerServiceUrl { get; set; }

        public bool UseCalibrationLogger { get; set; }

        public string CalibrationLoggerServiceUrl { get; set; }

        public bool AutoUpdateFiles { get; set; }
    }
}
