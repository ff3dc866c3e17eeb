// Stand-in for the XNA Framework 3.1: effects and models as the content manager loads them. They
// hold their techniques, passes, parameters, meshes and bones; nothing here renders.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Items found by name; an unknown name gives null, as in XNA.
    /// </summary>
    public class EffectItemCollection<T> : IEnumerable<T> where T : EffectItem
    {
        private readonly List<T> items;

        internal EffectItemCollection(IEnumerable<T> items)
        {
            this.items = items.ToList();
        }

        public T this[string name] { get { return items.FirstOrDefault(item => item.Name == name); } }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class EffectItem
    {
        internal EffectItem(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class EffectPass : EffectItem
    {
        internal EffectPass(string name) : base(name)
        {
        }

        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class EffectTechnique : EffectItem
    {
        internal EffectTechnique(string name, IEnumerable<EffectPass> passes) : base(name)
        {
            Passes = new EffectItemCollection<EffectPass>(passes);
        }

        public EffectItemCollection<EffectPass> Passes { get; private set; }
    }

    public class EffectParameter : EffectItem
    {
        internal object value;

        internal EffectParameter(string name) : base(name)
        {
        }

        public void SetValue(Matrix value)
        {
            this.value = value;
        }

        public void SetValue(Texture value)
        {
            this.value = value;
        }
    }

    public class Effect
    {
        internal Effect(IEnumerable<EffectTechnique> techniques, IEnumerable<EffectParameter> parameters)
        {
            Techniques = new EffectItemCollection<EffectTechnique>(techniques);
            Parameters = new EffectItemCollection<EffectParameter>(parameters);
            CurrentTechnique = Techniques.FirstOrDefault();
        }

        public EffectTechnique CurrentTechnique { get; set; }
        public EffectItemCollection<EffectTechnique> Techniques { get; private set; }
        public EffectItemCollection<EffectParameter> Parameters { get; private set; }

        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class BasicDirectionalLight
    {
        public bool Enabled { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public Vector3 Direction { get; set; }
        public Vector3 SpecularColor { get; set; }
    }

    public class BasicEffect : Effect
    {
        internal BasicEffect() : base(new EffectTechnique[0], new EffectParameter[0])
        {
            DirectionalLight0 = new BasicDirectionalLight();
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool LightingEnabled { get; set; }
        public bool PreferPerPixelLighting { get; set; }
        public bool FogEnabled { get; set; }
        public BasicDirectionalLight DirectionalLight0 { get; private set; }

        /// <summary>
        /// Turns lighting on with one white light shining down.
        /// </summary>
        public void EnableDefaultLighting()
        {
            // XNA's EnableDefaultLighting sets an ambient colour and three lights with their own
            // directions. This stub turns on only light 0, white and pointing straight down.
            LightingEnabled = true;
            DirectionalLight0.Enabled = true;
            DirectionalLight0.DiffuseColor = new Vector3(1);
            DirectionalLight0.Direction = new Vector3(0, -1, 0);
            DirectionalLight0.SpecularColor = new Vector3(1);
        }
    }

    public class ModelBone
    {
        internal ModelBone(int index)
        {
            Index = index;
            Transform = Matrix.Identity;
        }

        public int Index { get; private set; }
        public Matrix Transform { get; set; }
    }

    public class ModelMesh
    {
        internal ModelMesh(string name, ModelBone parentBone)
        {
            Name = name;
            ParentBone = parentBone;
            Effects = new ReadOnlyCollection<Effect>(new Effect[] { new BasicEffect() });
        }

        public string Name { get; private set; }
        public ModelBone ParentBone { get; private set; }
        public ReadOnlyCollection<Effect> Effects { get; private set; }

        public void Draw()
        {
        }
    }

    /// <summary>
    /// One root bone that every mesh hangs from.
    /// </summary>
    public class Model
    {
        internal Model(IEnumerable<string> meshNames)
        {
            ModelBone root = new ModelBone(0);
            Bones = new ReadOnlyCollection<ModelBone>(new[] { root });
            Meshes = new ReadOnlyCollection<ModelMesh>(meshNames.Select(name => new ModelMesh(name, root)).ToList());
        }

        public ReadOnlyCollection<ModelBone> Bones { get; private set; }
        public ReadOnlyCollection<ModelMesh> Meshes { get; private set; }

        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            // XNA throws ArgumentNullException for a null array and ArgumentOutOfRangeException
            // for one shorter than Bones. Here these come out as NullReferenceException and
            // IndexOutOfRangeException.
            foreach (ModelBone bone in Bones)
                destinationBoneTransforms[bone.Index] = bone.Transform;
        }
    }
}
