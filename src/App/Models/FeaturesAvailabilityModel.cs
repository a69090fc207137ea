/*
 * Holds feature on/off flags from two sources, a global set and an override set, and answers
 * availability queries by name or by FeatureType. Lookups check overrides first, then the global
 * flags, and fall back to false.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Logic.Models;

namespace Assets.Scripts.Billiards.App.Models
{
    /// <summary>
    /// Model keeps list of features and read current availability
    /// </summary>
    public class FeaturesAvailabilityModel
    {
        public static readonly string FeaturesFieldName = "features";
        public static readonly string FeaturesOverrideFieldName = "features_override";

        private Dictionary<string, bool> features;
        private Dictionary<string, bool> featuresOverrides;

        public FeaturesAvailabilityModel()
        {
            features = new Dictionary<string, bool>();
            featuresOverrides = new Dictionary<string, bool>();
        }

        public bool IsFeatureAvailable(FeatureType type)
        {
            // Converts the enum to its member name lowercased with the invariant culture, so
            // stored keys must be lowercase to match.
            return IsFeatureAvailable(type.ToString().ToLowerInvariant());
        }

        public bool IsFeatureAvailable(string name)
        {
            // An override wins even when it is false, so an override can switch off a globally
            // enabled feature.
            if (featuresOverrides != null && featuresOverrides.ContainsKey(name))
            {
                return featuresOverrides[name];
            }

            if (features != null && features.ContainsKey(name))
            {
                return features[name];
            }

            // Unknown names are treated as unavailable.
            return false;
        }

        public void ClearGlobalAvailability()
        {
            // Replaces the dictionary instead of clearing it, and leaves overrides in place.
            features = new Dictionary<string, bool>();
        }

        public void ClearAvailabilityOverrides()
        {
            featuresOverrides = new Dictionary<string, bool>();
        }

        public void AddFeature(string name, bool enabled)
        {
            // Dictionary.Add throws ArgumentException on a duplicate name, so clear the set before
            // loading it again.
            features.Add(name, enabled);
        }

        public void AddFeatureOverride(string name, bool enabled)
        {
            featuresOverrides.Add(name, enabled);
        }
    }
}
