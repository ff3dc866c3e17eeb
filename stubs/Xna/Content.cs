// Stand-in for the XNA Framework 3.1: the content manager. It reads the content folder's source
// files (PNG textures, .spritefont descriptions, .fx effects, .x models) instead of built .xnb files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;
using Drawing = System.Drawing;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }
    }

    public class ContentManager
    {
        private readonly Dictionary<string, object> loadedAssets = new Dictionary<string, object>();

        /// <summary>
        /// The service provider is ignored, so null is accepted here. XNA's ContentManager throws
        /// ArgumentNullException for a null provider.
        /// </summary>
        public ContentManager(IServiceProvider serviceProvider)
        {
            RootDirectory = "";
        }

        /// <summary>
        /// Relative to the program's folder.
        /// </summary>
        public string RootDirectory { get; set; }

        /// <summary>
        /// Loads an asset once and hands out the same object for the same name afterwards.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (!loadedAssets.TryGetValue(assetName, out asset))
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory,
                    assetName.Replace('\\', Path.DirectorySeparatorChar));
                if (typeof(T) == typeof(Texture2D))
                    asset = new Texture2D(new Drawing.Bitmap(find(assetName, path + ".png")));
                else if (typeof(T) == typeof(SpriteFont))
                    asset = loadFont(XDocument.Load(find(assetName, path + ".spritefont")));
                else if (typeof(T) == typeof(Effect))
                    asset = loadEffect(File.ReadAllText(find(assetName, path + ".fx")));
                else if (typeof(T) == typeof(Model))
                    asset = new Model(Regex.Matches(File.ReadAllText(find(assetName, path + ".x")), @"\bMesh\s+(\w*)\s*\{")
                        .Cast<Match>().Select(match => match.Groups[1].Value));
                else
                    throw new ContentLoadException("Error loading \"" + assetName + "\". " + typeof(T).Name + " is not a content type.");
                loadedAssets[assetName] = asset;
            }
            return (T)asset;
        }

        private static string find(string assetName, string fileName)
        {
            if (!File.Exists(fileName))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            return fileName;
        }

        private static SpriteFont loadFont(XDocument description)
        {
            XElement asset = description.Descendants("Asset").First();
            XElement style = asset.Element("Style");
            return new SpriteFont(new Drawing.Font((string)asset.Element("FontName"), (float)asset.Element("Size"),
                style == null ? Drawing.FontStyle.Regular : (Drawing.FontStyle)Enum.Parse(typeof(Drawing.FontStyle), style.Value)));
        }

        /// <summary>
        /// Techniques with their passes, and the parameters declared outside any block.
        /// </summary>
        private static Effect loadEffect(string source)
        {
            source = Regex.Replace(source, @"//[^\n]*|/\*.*?\*/", "", RegexOptions.Singleline);
            string[] techniqueParts = Regex.Split(source, @"\btechnique\s+");
            IEnumerable<EffectTechnique> techniques = techniqueParts.Skip(1).Select(part => new EffectTechnique(
                Regex.Match(part, @"^\w+").Value,
                Regex.Matches(part, @"\bpass\s+(\w+)").Cast<Match>().Select(match => new EffectPass(match.Groups[1].Value))));
            string outsideBlocks = source, previous;
            do
            {
                previous = outsideBlocks;
                outsideBlocks = Regex.Replace(outsideBlocks, @"\{[^{}]*\}", "#");
            } while (outsideBlocks != previous);
            IEnumerable<EffectParameter> parameters = Regex.Matches(outsideBlocks, @"(?:^|[;#])\s*(?:uniform\s+|shared\s+)?\w+\s+(\w+)\s*(?=[=;:])")
                .Cast<Match>().Select(match => new EffectParameter(match.Groups[1].Value));
            return new Effect(techniques.ToList(), parameters.ToList());
        }
    }
}
