using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draranor.WindowsUtilities
{
    /// <summary>
    /// Marks a vertex struct field as a vertex element with the given usage.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class VertexElementAttribute : Attribute
    {
        private VertexElementUsage usage;

        public VertexElementAttribute(VertexElementUsage usage)
        {
            this.usage = usage;
        }

        public VertexElementUsage getUsage()
        {
            return usage;
        }
    }

    /// <summary>
    /// Builds vertex declarations from vertex structs whose fields carry VertexElementAttribute.
    /// </summary>
    public static class AttributeSystem
    {
        /// <summary>
        /// One element for each attributed field, in declaration order; the offset comes from the
        /// struct layout and the format from the field type.
        /// </summary>
        public static VertexDeclaration CreateVertexDeclaration(GraphicsDevice graphicsDevice, Type vertexType)
        {
            List<VertexElement> elements = new List<VertexElement>();

            foreach (FieldInfo field in vertexType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(field => field.MetadataToken))
            {
                VertexElementAttribute attribute = (VertexElementAttribute)Attribute.GetCustomAttribute(field, typeof(VertexElementAttribute));
                if (attribute == null)
                {
                    continue;
                }
                elements.Add(new VertexElement(0, (short)Marshal.OffsetOf(vertexType, field.Name),
                    getFormat(field.FieldType), VertexElementMethod.Default, attribute.getUsage(), 0));
            }

            return new VertexDeclaration(graphicsDevice, elements.ToArray());
        }

        private static VertexElementFormat getFormat(Type fieldType)
        {
            if (fieldType == typeof(float))
                return VertexElementFormat.Single;
            if (fieldType == typeof(Vector2))
                return VertexElementFormat.Vector2;
            if (fieldType == typeof(Vector3))
                return VertexElementFormat.Vector3;
            if (fieldType == typeof(Color))
                return VertexElementFormat.Color;
            throw new ArgumentException("No vertex element format for " + fieldType.Name + ".");
        }
    }
}
