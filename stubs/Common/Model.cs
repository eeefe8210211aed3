// Stands in for the studio's framework (Common.*): the model (settings) manager; nothing is downloaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using Common.Model;

namespace Common.Model
{
    /// <summary>
    /// The modules' default values by key; it also answers the modules' settings.
    /// </summary>
    public class ModelDescription
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        public void AddDescription(string key, float value)
        {
            values[key] = value;
        }

        public void AddDescription(string key, int value)
        {
            values[key] = value;
        }

        public void AddDescription(string key, string value)
        {
            values[key] = value;
        }

        public int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? (int)Math.Round(Convert.ToDouble(value, CultureInfo.InvariantCulture)) : 0;
        }

        public float GetFloat(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? Convert.ToSingle(value, CultureInfo.InvariantCulture) : 0;
        }

        public string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }
    }
}

namespace Common.Managers
{
    public abstract class ModelModule
    {
        protected internal ModelDescription settings;

        public abstract void FillModelDescription(ModelDescription descriptions);

        public virtual void OnModelDownloaded()
        {
        }
    }

    public abstract class AbstractModelManager
    {
        List<ModelModule> modules;

        /// <summary>
        /// Builds the modules once, gathers their defaults and gives each module its settings.
        /// </summary>
        protected AbstractModelManager()
        {
            var description = new ModelDescription();
            modules = ConstructModelModules();
            foreach (ModelModule module in modules)
            {
                module.FillModelDescription(description);
            }
            foreach (ModelModule module in modules)
            {
                module.settings = description;
                module.OnModelDownloaded();
            }
        }

        protected abstract List<ModelModule> ConstructModelModules();

        protected abstract int modelVersion { get; }
    }
}
