// Stand-in for the Tekla Structures API: the attributes that describe a plug-in to the host.
using System;

namespace Tekla.Structures.Plugins
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginAttribute : Attribute
    {
        public PluginAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginUserInterfaceAttribute : Attribute
    {
        public PluginUserInterfaceAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StructuresFieldAttribute : Attribute
    {
        public StructuresFieldAttribute(string attributeName)
        {
            AttributeName = attributeName;
        }

        public string AttributeName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InputObjectDependencyAttribute : Attribute
    {
        public InputObjectDependencyAttribute(PluginBase.InputObjectDependency type)
        {
            Type = type;
        }

        public PluginBase.InputObjectDependency Type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SecondaryTypeAttribute : Attribute
    {
        public SecondaryTypeAttribute(ConnectionBase.SecondaryType type)
        {
            Type = type;
        }

        public ConnectionBase.SecondaryType Type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PositionTypeAttribute : Attribute
    {
        public PositionTypeAttribute(PositionTypeEnum type)
        {
            Type = type;
        }

        public PositionTypeEnum Type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DetailTypeAttribute : Attribute
    {
        public DetailTypeAttribute(DetailTypeEnum type)
        {
            Type = type;
        }

        public DetailTypeEnum Type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AutoDirectionTypeAttribute : Attribute
    {
        public AutoDirectionTypeAttribute(AutoDirectionTypeEnum type)
        {
            Type = type;
        }

        public AutoDirectionTypeEnum Type { get; private set; }
    }
}
