using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace CyreNex
{
    /// <summary>
    /// Информация о балке (координаты, тип и внешний вид).
    /// </summary>
    public class FrameBeam
    {
        /// <summary>
        /// Сечение балки
        /// </summary>
        public FrameProfile profileData { get; protected set; }

        /// <summary>
        /// Точка начала
        /// </summary>
        public Point startPoint { get; set; }

        /// <summary>
        /// Точка конца
        /// </summary>
        public Point endPoint { get; set; }

        /// <summary>
        /// Тип балки
        /// </summary>
        public Constants.BeamType beamType { get; protected set; }

        /// <summary>
        /// Положение балки относительно плоскости
        /// </summary>
        public Position.PlaneEnum plane { get; set; }

        /// <summary>
        /// Смещение начала
        /// </summary>
        public double startOffset { get; protected set; }

        /// <summary>
        /// Смещение конца
        /// </summary>
        public double endOffset { get; protected set; }

        /// <summary>
        /// Ссылка на балку
        /// </summary>
        public Beam beam { get; set; }

        /// <summary>
        /// Балка на которую упирается начало
        /// </summary>
        public int beamOnStart { get; set; }

        /// <summary>
        /// Балка на которую упирается конец
        /// </summary>
        public int beamOnEnd { get; set; }

        /// <summary>
        /// Флаг, что балка является левьей частью окна. (default false)
        /// </summary>
        public bool leftWindowBeam { get; protected set; }

        /// <summary>
        /// Флаг, что балка является правой частью окна. (default false)
        /// </summary>
        public bool rightWindowBeam { get; protected set; }

        /// <summary>
        /// Флаг, что балка является верхней частью окна. (default false)
        /// </summary>
        public bool topWindowBeam { get; protected set; }

        /// <summary>
        /// Флаг, что балка является нижней частью окна. (default false)
        /// </summary>
        public bool bottomWindowBeam { get; protected set; }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="frameBeam">FrameBeam: Формируемые данные о балке (по умолчанию)</param>
        public FrameBeam(FrameBeam frameBeam)
        {
            profileData = frameBeam.profileData;
            startPoint = frameBeam.startPoint;
            endPoint = frameBeam.endPoint;
            // The type is not copied from the source; the copy always gets otherProfile. All other
            // fields are copied by reference, so the Point objects, the profile and the Beam are
            // shared with the source.
            beamType = Constants.BeamType.otherProfile;
            plane = frameBeam.plane;
            startOffset = frameBeam.startOffset;
            endOffset = frameBeam.endOffset;
            beam = frameBeam.beam;
            beamOnStart = frameBeam.beamOnStart;
            beamOnEnd = frameBeam.beamOnEnd;
            leftWindowBeam = frameBeam.leftWindowBeam;
            rightWindowBeam = frameBeam.rightWindowBeam;
            topWindowBeam = frameBeam.topWindowBeam;
            bottomWindowBeam = frameBeam.bottomWindowBeam;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="profile">FrameProfile: Формируемые данные о балке (по умолчанию)</param>
        /// <param name="line">LineSegment: Формируемые данные о балке (по умолчанию)</param>
        /// <param name="beamType">Constants.BeamType: Формируемые данные о балке (по умолчанию)</param>
        /// <param name="plane">PlaneEnum: Формируемые данные о балке (по умолчанию)</param>
        /// <param name="startOffset">double: Формируемые данные о балке (по умолчанию)</param>
        /// <param name="endOffset">double: Формируемые данные о балке (по умолчанию)</param>
        /// <param name="check">bool: Проверка данных</param>
        public FrameBeam(FrameProfile profile, LineSegment line, Constants.BeamType beamType, Position.PlaneEnum plane, double startOffset, double endOffset, bool check)
        {
            // The profile is stored without copying. The check copies it only if it has to change
            // the rotation.
            profileData = profile;
            startPoint = line.Point1;
            endPoint = line.Point2;
            this.beamType = beamType;
            this.plane = plane;
            this.startOffset = startOffset;
            this.endOffset = endOffset;
            beam = new Beam();
            // -1 means this end does not rest on another beam yet.
            beamOnStart = -1;
            beamOnEnd = -1;
            // The window flags come only from the order of the ends. A beam running toward lower Y
            // is marked left, and one running toward higher Y is marked right. With equal Y, both
            // flags are false.
            leftWindowBeam = pelnovel.Compare.GT(startPoint.Y, endPoint.Y);
            rightWindowBeam = pelnovel.Compare.GT(endPoint.Y, startPoint.Y);
            topWindowBeam = pelnovel.Compare.GT(startPoint.X, endPoint.X);
            // Because GE is used here, equal X sets bottomWindowBeam to true while topWindowBeam
            // stays false. A vertical segment is therefore always marked bottom.
            bottomWindowBeam = pelnovel.Compare.GE(endPoint.X, startPoint.X);

            // The flags above are taken from the points as passed in, before the check may swap
            // the ends. They do not change if the ends are later swapped.
            if (check)
            {
                CheckProfileData();
            }
        }

        /// <summary>
        /// Конструктор с некоторыми данными по умолчанию
        /// </summary>
        /// <param name="profile">FrameProfile: Формируемые данные о балке (по умолчанию)</param>
        /// <param name="plane">PlaneEnum: Формируемые данные о балке (по умолчанию)</param>
        public FrameBeam(FrameProfile profile, Position.PlaneEnum plane)
        {
            profileData = profile;
            startPoint = new Point();
            endPoint = new Point();
            beamType = Constants.BeamType.otherProfile;
            this.plane = plane;
            startOffset = 0.0;
            endOffset = 0.0;
            beam = new Beam();
            beamOnStart = -1;
            beamOnEnd = -1;
            leftWindowBeam = false;
            rightWindowBeam = false;
            topWindowBeam = false;
            bottomWindowBeam = false;
            // This constructor always runs the check. With the default zero points, neither axis
            // condition holds, so only beamDirection can cause a swap.
            CheckProfileData();
        }

        /// <summary>
        /// Конструктор с некоторыми данными по умолчанию
        /// </summary>
        public FrameBeam()
        {
            profileData = new FrameProfile();
            startPoint = new Point();
            endPoint = new Point();
            beamType = Constants.BeamType.otherProfile;
            // This constructor sets MIDDLE and runs no check, so the default beam is never
            // swapped.
            plane = Position.PlaneEnum.MIDDLE;
            startOffset = 0.0;
            endOffset = 0.0;
            beam = new Beam();
            beamOnStart = -1;
            beamOnEnd = -1;
            leftWindowBeam = false;
            rightWindowBeam = false;
            topWindowBeam = false;
            bottomWindowBeam = false;
        }

        /// <summary>
        /// Проверяет направления и некоторые данные балки
        /// </summary>
        private void CheckProfileData()
        {
            // Zero turns off the ordering of the ends by coordinate. Any other value turns it on.
            int direction = profileData.frameDirection;
            if (direction != 0)
            {
                // The ends are reversed only when the segment runs toward negative X along a
                // horizontal line, or toward negative Y along a vertical line. Segments already
                // pointing toward positive X or Y, and slanted segments, keep their order. This
                // check runs only when frameDirection is non-zero.
                if ((pelnovel.Compare.LT(endPoint.X, startPoint.X) && pelnovel.Compare.EQ(endPoint.Y, startPoint.Y)) ||
                    (pelnovel.Compare.EQ(endPoint.X, startPoint.X) && pelnovel.Compare.LT(endPoint.Y, startPoint.Y)))
                {
                    SwapBeams();
                    // The profile is copied before its rotation is changed, so a FrameProfile
                    // shared with other beams keeps its own rotation. Without the copy, flipping
                    // one beam would also flip every other beam built from the same profile.
                    profileData = new FrameProfile(profileData);
                    // Reversing the beam turns its local axes by half a turn, so the rotation is
                    // mirrored to keep the section facing the same way. TOP and BELOW swap, and
                    // FRONT and BACK swap.
                    switch (profileData.beamRotation)
                    {
                        case Position.RotationEnum.TOP:
                            profileData.beamRotation = Position.RotationEnum.BELOW;
                            break;
                        case Position.RotationEnum.FRONT:
                            profileData.beamRotation = Position.RotationEnum.BACK;
                            break;
                        case Position.RotationEnum.BELOW:
                            profileData.beamRotation = Position.RotationEnum.TOP;
                            break;
                        case Position.RotationEnum.BACK:
                            profileData.beamRotation = Position.RotationEnum.FRONT;
                            break;
                    }
                }
            }

            // This runs after the direction check, so with beamDirection equal to 1 the ends are
            // swapped a second time. A horizontal segment from X 1000 to X 0 would be reversed by
            // the check and then reversed back here. The rotation is mirrored only in the first
            // swap, not in this one.
            if (profileData.beamDirection == 1)
            {
                SwapBeams();
            }
        }

        /// <summary>
        /// Обменивает местами точки, положение и смещения
        /// </summary>
        private void SwapBeams()
        {
            // The new points are copies, so swapping never changes a Point object that the caller
            // still holds.
            Point startTemp = new Point(startPoint);
            startPoint = new Point(endPoint);
            endPoint = new Point(startTemp);

            // Reversing the beam mirrors its left and right sides, so LEFT and RIGHT trade places.
            // MIDDLE lies on the axis and stays as it is.
            switch (plane)
            {
                case Position.PlaneEnum.LEFT:
                    plane = Position.PlaneEnum.RIGHT;
                    break;
                case Position.PlaneEnum.RIGHT:
                    plane = Position.PlaneEnum.LEFT;
                    break;
            }

            //offsets
            double startTempOffset = startOffset;
            startOffset = endOffset;
            endOffset = startTempOffset;
        }
    }
}
