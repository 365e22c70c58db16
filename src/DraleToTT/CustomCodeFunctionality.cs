/*
 * Finds plugin types in the DLLs under the configured custom-function folder and creates one
 * instance for each settings entry whose class name matches a found type. It then passes calls on
 * to those instances. The constructor scans for types first and then builds the instances from
 * them. reloadCodeInstances rebuilds the instances from the types found at construction, without
 * scanning again. Execute runs the one plugin picked by its shortcut, while the two write hooks
 * call every cached instance, each with the same form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DraleTo.TT
{
    public class CustomCodeFunctionality
    {
        /// <summary>
        /// Holds one instance per matching settings entry, in settings order; Execute and both
        /// write hooks read only this list.
        /// </summary>
        public List<ITTCustomCode> customCodeCache { get; set; }
        /// <summary>
        /// Types found at construction; reloadCodeInstances reuses these, so DLLs added afterwards
        /// are only seen when a new CustomCodeFunctionality is built.
        /// </summary>
        public List<Type> customCodeTypes { get; set; }
        private IMainForm mainForm { get; set; }
        public CustomCodeFunctionality(IMainForm mf)
        {
            this.customCodeCache = new List<ITTCustomCode>();
            this.mainForm = mf;
            // Types must be loaded before instances are created, because createCustomCodeInstances
            // matches settings entries to types by full name.
            customCodeTypes = loadCustomCodeTypes();
            customCodeCache = createCustomCodeInstances(customCodeTypes);
        }



        public void reloadCodeInstances()
        {
            if (customCodeCache == null)
                customCodeCache = new List<ITTCustomCode>();
            // Clearing before reassigning empties the old list object, so any caller still holding
            // that reference sees it empty rather than stale.
            customCodeCache.Clear();
            customCodeCache = createCustomCodeInstances(this.customCodeTypes);
        }
 

        public void Execute(string shortcutString)
        {
            // Only the first instance with an exactly equal shortcut runs; a shortcut that matches
            // none does nothing.
            var item = customCodeCache.Where(x => x.Shortcut == shortcutString).FirstOrDefault();
            if (item != null)
            {
                item.Go(mainForm);
            }
        }

        public void OnBeforeWritingToFile()
        {
             this.customCodeCache.ForEach(x => x.OnBeforeWritingToFile(this.mainForm));
        }
        public void OnAfterWritingToFile()
        {
            this.customCodeCache.ForEach(x => x.OnAfterWritingToFile(this.mainForm));
        }


        public static List<string> loadCustomTypeNames()
        {
            List<string> customTypeNames = new List<string>();
            // These full names are the values a settings entry must use as ClassName to be matched
            // in createCustomCodeInstances.
            customTypeNames.AddRange(loadCustomCodeTypes().Select(x => x.FullName).ToList());

            return customTypeNames;
        }
        public static List<Type> loadCustomCodeTypes()
        {
            // Relative paths returned by GetFiles are anchored to the process working directory;
            // Path.Combine returns them unchanged when the setting is an absolute path.
            var currentDirectory = Directory.GetCurrentDirectory();
            var dllPath = Properties.Settings.Default.CustomFunctionPathSetting;

            List<Type> customCodeTypes = new List<Type>();

            // The exact extension check drops files that the "*.dll" wildcard also matches with a
            // longer extension, such as ".dllx".
            var dllFiles = Directory.GetFiles(dllPath, "*.dll", SearchOption.AllDirectories).Select(x => Path.Combine(currentDirectory, x)).Where(y => Path.GetExtension(y) == ".dll").ToList();

            foreach (var item in dllFiles)
            {

                //get the types of the module
                try
                {
                    Assembly assembly = Assembly.LoadFile(item);

                    // A type qualifies only if it directly lists ITTCustomCode among its
                    // interfaces; files that can't be loaded and assemblies whose exported types
                    // can't be read are skipped silently.
                    customCodeTypes.AddRange(assembly.GetExportedTypes().Where(x => x.GetInterfaces().Contains(typeof(ITTCustomCode))).ToList());
                    
                }
                catch{ }
            }
            return customCodeTypes;

        }

        public static List<ITTCustomCode> createCustomCodeInstances(List<Type> customCodeTypes)
        {
            List<ITTCustomCode> customCodeList = new List<ITTCustomCode>();

            // An entry whose type can't be created, such as one without a parameterless
            // constructor, is dropped; the entries after it are still created.
            try
            {
                // If reading the settings throws, an empty list is returned, so construction still
                // succeeds with no plugins.
                var allCustomCodeEntries = Properties.Settings.Default.GetCustomCodeSettings();
                if (allCustomCodeEntries != null && allCustomCodeEntries.Count() > 0)
                {
                    foreach (var entry in allCustomCodeEntries)
                    {
                        // Entries naming a class not among the loaded types are skipped; two
                        // entries with the same class each get their own instance with their own
                        // shortcut and arguments.
                        var customCodeType = customCodeTypes.Where(x => x.FullName == entry.ClassName).FirstOrDefault();
                        if (customCodeType != null)
                        {
                            try
                            {
                                var customCodeInstance = Activator.CreateInstance(customCodeType) as ITTCustomCode;
                                customCodeInstance.Arguments = entry.Arguments;
                                customCodeInstance.Name = entry.Label;
                                customCodeInstance.Shortcut = entry.Shortcut;
                                customCodeList.Add(customCodeInstance);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch
            {
                
            }
            return customCodeList;
        }
    }
}
