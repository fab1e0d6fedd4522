using System;
using Tekla.Structures.Datatype;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;


namespace CyreNex
{
    /// <summary>
    /// Информация о профиле балки
    /// </summary>
    public class FrameProfile
    {
        /// <summary>
        /// Профиль
        /// </summary>
        public String beamProfile { get; protected set; }

        /// <summary>
        /// Префикс
        /// </summary>
        public String beamPrefix { get; protected set; }

        /// <summary>
        /// Материал
        /// </summary>
        public String beamMaterial { get; protected set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        public String beamComment { get; protected set; }

        /// <summary>
        /// Название детали
        /// </summary>
        public String beamName { get; protected set; }

        /// <summary>
        /// Класс
        /// </summary>
        public String beamClass { get; protected set; }

        /// <summary>
        /// Финиш
        /// </summary>
        public String beamFinish { get; protected set; }

        /// <summary>
        /// Зона
        /// </summary>
        public String beamZone { get; protected set; }

        /// <summary>
        /// Номер для нумерации
        /// </summary>
        public int beamStartNumber { get; protected set; }

        /// <summary>
        /// Направление вставки балки
        /// </summary>
        public int beamDirection { get; protected set; }

        /// <summary>
        /// Поворот балки
        /// </summary>
        public Position.RotationEnum beamRotation { get; set; }

        /// <summary>
        /// Направление вдоль которого создаём балку
        /// </summary>
        public int frameDirection { get; protected set; }

        /// <summary>
        /// Конструктор(с заполнением всех данных)
        /// </summary>
        /// <param name="profile">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="prefix">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="material">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="comment">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="name">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="classNumber">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="finish">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="zone">String: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="startNumber">int: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="direction">int: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="rotation">RotationEnum: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="frameDirection">int: Формируемые данные о профиле балки (по умолчанию)</param>
        public FrameProfile(String profile, String prefix, String material, String comment, String name, String classNumber, String finish, String zone,
            int startNumber, int direction, Position.RotationEnum rotation, int frameDirection)
        {
            // The values are stored as given, with no validation. Empty or null strings pass
            // through unchanged.
            beamProfile = profile;
            // beamDirection equal to 1 makes FrameBeam reverse the ends of every beam built with
            // this profile and checked. Other values leave them as they are.
            beamDirection = direction;
            beamRotation = rotation;
            beamPrefix = prefix;
            beamStartNumber = startNumber;
            beamMaterial = material;
            beamComment = comment;
            beamName = name;
            beamClass = classNumber;
            beamFinish = finish;
            beamZone = zone;
            // Any non-zero frameDirection makes FrameBeam order each axis-aligned beam toward
            // positive X or Y. The rotation is mirrored when the ends are reversed.
            this.frameDirection = frameDirection;
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="beamProfile">FrameProfile: Формируемые данные о профиле балки</param>
        public FrameProfile(FrameProfile beamProfile)
        {
            // This is a field-by-field copy, so FrameBeam can change beamRotation on the copy
            // without changing the source. The strings are immutable, so sharing them between
            // copies is harmless.
            this.beamProfile = beamProfile.beamProfile;
            this.beamDirection = beamProfile.beamDirection;
            this.beamRotation = beamProfile.beamRotation;
            this.beamPrefix = beamProfile.beamPrefix;
            this.beamStartNumber = beamProfile.beamStartNumber;
            this.beamMaterial = beamProfile.beamMaterial;
            this.beamComment = beamProfile.beamComment;
            this.beamName = beamProfile.beamName;
            this.beamClass = beamProfile.beamClass;
            this.beamFinish = beamProfile.beamFinish;
            this.beamZone = beamProfile.beamZone;
            this.frameDirection = beamProfile.frameDirection;
        }

        /// <summary>
        /// Конструктор с некоторыми данными по умолчанию
        /// </summary>
        /// <param name="direction">int: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="rotation">RotationEnum: Формируемые данные о профиле балки (по умолчанию)</param>
        /// <param name="frameDirection">int: Формируемые данные о профиле балки (по умолчанию)</param>
        public FrameProfile(int direction, Position.RotationEnum rotation, int frameDirection)
        {
            // The part attributes start as empty strings rather than null, so they can be read
            // without null checks. Only direction, rotation and frameDirection, which control the
            // beam geometry, are set by the caller.
            beamProfile = string.Empty;
            beamDirection = direction;
            beamRotation = rotation;
            beamPrefix = string.Empty;
            // Zero is the default start number when none is given.
            beamStartNumber = 0;
            beamMaterial = string.Empty;
            beamComment = string.Empty;
            beamName = string.Empty;
            beamClass = string.Empty;
            beamFinish = string.Empty;
            beamZone = string.Empty;
            this.frameDirection = frameDirection;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public FrameProfile()
        {
            // beamDirection and frameDirection both start at zero, so by default a checked beam
            // keeps its ends in the given order. TOP is the default rotation.
            beamProfile = string.Empty;
            beamDirection = 0;
            beamRotation = Position.RotationEnum.TOP;
            beamPrefix = string.Empty;
            beamStartNumber = 0;
            beamMaterial = string.Empty;
            beamComment = string.Empty;
            beamName = string.Empty;
            beamClass = string.Empty;
            // This constructor does not assign beamFinish or beamZone, so they stay null, unlike
            // the other string fields, which start empty.
            frameDirection = 0;
        }
    }
}
