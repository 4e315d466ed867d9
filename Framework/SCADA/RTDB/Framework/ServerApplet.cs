using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// One part of a project's real-time database (variables, alarms, users...): it is kept in its own file of
    /// the project folder, RTDB\&lt;Name&gt;.json, written by <see cref="OnSave"/>.
    /// </summary>
    public abstract class ServerApplet
    {
        /// <summary>
        /// What the applet keeps, as its store hands it out.
        /// </summary>
        [JsonIgnore]
        protected internal virtual object Model
        {
            get { return this; }
        }

        /// <summary>
        /// The applet's view of its project (its folder).
        /// </summary>
        [JsonIgnore]
        public Configuration.GlobalConfiguration AppletConfiguration
        {
            get { return new Configuration.GlobalConfiguration { ProjectDirectory = ProjectContext == null ? null : ProjectContext.Project.GetProjectDirectory() }; }
        }

        /// <summary>
        /// The name the project keeps the applet under (ServerApplets[Name]).
        /// </summary>
        [JsonIgnore]
        public string Name { get; internal set; }

        /// <summary>
        /// The project the applet belongs to.
        /// </summary>
        [JsonIgnore]
        public ProjectContext ProjectContext { get; internal set; }

        /// <summary>
        /// The file the applet is kept in.
        /// </summary>
        [JsonIgnore]
        public string FilePath
        {
            get
            {
                return ProjectContext == null ? null
                    : Path.Combine(ProjectContext.Project.GetProjectDirectory(), "RTDB", Name + ".json");
            }
        }

        /// <summary>
        /// What stores the applet (its <see cref="AppletRepository.Save"/> writes it).
        /// </summary>
        [JsonIgnore]
        public AppletRepository Repository
        {
            get { return new AppletRepository(this); }
        }

        /// <summary>
        /// Writes the applet to its file.
        /// </summary>
        public virtual void OnSave()
        {
            string file = FilePath;
            if (file == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string tmp = file + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(this, Settings));
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            File.Move(tmp, file);
        }

        /// <summary>
        /// Called once the applet is read from its file (or newly made) and joined to its project:
        /// an applet sets here the links its objects don't keep in the file.
        /// </summary>
        protected internal virtual void OnLoaded()
        {
        }

        /// <summary>
        /// Reads an applet of that type from a file written by <see cref="OnSave"/>.
        /// </summary>
        internal static ServerApplet Load(Type type, string file)
        {
            var applet = (ServerApplet)JsonConvert.DeserializeObject(File.ReadAllText(file), type, Settings);
            return applet ?? (ServerApplet)Activator.CreateInstance(type);
        }

        /// <summary>
        /// The way applets are written: every public property with a setter, object references kept, the
        /// concrete type written where a property's type is a base class.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            ObjectCreationHandling = ObjectCreationHandling.Auto,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            Formatting = Formatting.Indented,
            ContractResolver = new DefaultContractResolver()
        };
    }

    /// <summary>
    /// The store of an applet.
    /// </summary>
    public class AppletRepository
    {
        private readonly ServerApplet _applet;

        public AppletRepository(ServerApplet applet)
        {
            _applet = applet;
        }

        /// <summary>
        /// Writes the applet to its file.
        /// </summary>
        public void Save()
        {
            _applet.OnSave();
        }

        /// <summary>
        /// What the applet keeps (the applet itself, unless it keeps one collection).
        /// </summary>
        public object Model
        {
            get { return _applet.Model; }
        }
    }
}
