using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using static core.IO.EndianIO;

namespace core.TagInterface
{
    /// <summary>
    /// Defines an arbitrary 3D plane with constituent components I, J, K and D.<para/>
    /// (IX + JY + KZ = D)
    /// </summary>
        public class RealPlane3D : BaseObject
        {
            private float i;
            private float j;
            private float k;
            private float d;

            
            public RealPlane3D(string name) : base(name) { size = 0x10; type = BaseObjectType.RealPlane3D; }
            public void Read(ref EndianReader BR)
            {
                i = BR.ReadSingle();
                j = BR.ReadSingle();
                k = BR.ReadSingle();
                d = BR.ReadSingle();
            }
            public void Write(ref EndianWriter BW)
            {
                BW.Write(i);
                BW.Write(j);
                BW.Write(k);
                BW.Write(d);
            }

            /// <summary>
            /// The I component of the plane.
            /// </summary>
            [Category("Values")]
            public float I { get { return i; } set { i = value; } }
            /// <summary>
            /// The J component of the plane.
            /// </summary>
            [Category("Values")]
            public float J { get { return j; } set { j = value; } }
            /// <summary>
            /// The K component of the plane.
            /// </summary>
            [Category("Values")]
            public float K { get { return k; } set { k = value; } }
            /// <summary>
            /// The distance of the plane from the origin.
            /// </summary>
            [Category("Values")]
            public float D { get { return d; } set { d = value; } }

            /// <summary>
            /// Besides the components, Clone also copies the meta, local and map offsets, so the
            /// copy writes back to the same place as the original.
            /// </summary>
            public override BaseObject Clone()
            {
                RealPlane3D rp3d = new RealPlane3D(name);
                rp3d.i = i;
                rp3d.j = j;
                rp3d.k = k;
                rp3d.d = d;
                rp3d.SetMetaOffset(MetaOffset);
                rp3d.SetOffset(Offset);
                rp3d.SetMapOffset(MapOffset);
                rp3d.Name = Name;
                rp3d.SetType(Type);
                return rp3d;
            }
        }
        /// <summary>
        /// Defines a rotation in 3D space.
        /// </summary>
        public class RealQuaternion : BaseObject
        {
            float i;
            float j;
            float k;
            float w;

            
            public RealQuaternion(string name) : base(name) { size = 0x10; type = BaseObjectType.RealQuaternion; }
            public void Read(ref EndianReader BR)
            {
                i = BR.ReadSingle();
                j = BR.ReadSingle();
                k = BR.ReadSingle();
                w = BR.ReadSingle();
            }
            public void Write(ref EndianWriter BW)
            {
                BW.Write(i);
                BW.Write(j);
                BW.Write(k);
                BW.Write(w);
            }

            #region Properties
            /// <summary>
            /// The I component of the quaternion.<para/>
            /// I = X*sin(r/2) Where X is the X-component of the normalised rotation axis vector.
            /// </summary>
            [Category("Values")]
            public float I { get { return i; } set { i = value; } }
            /// <summary>
            /// The J component of the quaternion.<para/>
            /// J = Y*sin(r/2) Where Y is the Y-component of the normalised rotation axis vector.
            /// </summary>
            [Category("Values")]
            public float J { get { return j; } set { j = value; } }
            /// <summary>
            /// The K component of the quaternion.<para/>
            /// K = Z*sin(r/2) Where Z is the Z-component of the normalised rotation axis vector.
            /// </summary>
            [Category("Values")]
            public float K { get { return k; } set { k = value; } }
            /// <summary>
            /// The W component of the quaternion.<para/>
            /// W = cos(r/2) Where r is the angle of rotation on the normalised rotation axis.
            /// </summary>
            [Category("Values")]
            public float W { get { return w; } set { w = value; } }
            #endregion

            public override BaseObject Clone()
            {
                RealQuaternion rq = new RealQuaternion(name);
                rq.i = i;
                rq.j = j;
                rq.k = k;
                rq.w = w;
                rq.SetMetaOffset(MetaOffset);
                rq.SetOffset(Offset);
                rq.SetMapOffset(MapOffset);
                rq.Name = Name;
                rq.SetType(Type);
                return rq;
            }
        }
        /// <summary>
        /// Defines a point in 3D space with the constituent components X, Y, Z.
        /// </summary>
        public class RealPoint3D : BaseObject
        {
            private float x;
            private float y;
            private float z;

            
            public RealPoint3D(string name) : base(name) { size = 0xC; type = BaseObjectType.RealPoint3D; }
            public void Read(ref EndianReader BR)
            {
                x = BR.ReadSingle();
                y = BR.ReadSingle();
                z = BR.ReadSingle();
            }
            public void Write(ref EndianWriter BW)
            {
                BW.Write(x);
                BW.Write(y);
                BW.Write(z);
            }

            #region Properties
            /// <summary>
            /// The X component of the point.
            /// </summary>
            [Category("Values")]
            public float X { get { return x; } set { x = value; } }
            /// <summary>
            /// The Y component of the point.
            /// </summary>
            [Category("Values")]
            public float Y { get { return y; } set { y = value; } }
            /// <summary>
            /// The Z component of the point.
            /// </summary>
            [Category("Values")]
            public float Z { get { return z; } set { z = value; } }
            #endregion

            public override BaseObject Clone()
            {
                RealPoint3D rp3d = new RealPoint3D(name);
                rp3d.x = x;
                rp3d.y = y;
                rp3d.z = z;
                rp3d.SetMetaOffset(MetaOffset);
                rp3d.SetOffset(Offset);
                rp3d.SetMapOffset(MapOffset);
                rp3d.Name = Name;
                rp3d.SetType(Type);
                return rp3d;
            }
        }
        /// <summary>
        /// Defines a vector in 3D space with constituent components I, J, K.
        /// </summary>
        public class RealVector3D : BaseObject
        {
            private float i;
            private float j;
            private float k;

            
            public RealVector3D(string name) : base(name) { size = 0xC; type = BaseObjectType.RealVector3D; }
            public void Read(ref EndianReader BR)
            {
                i = BR.ReadSingle();
                j = BR.ReadSingle();
                k = BR.ReadSingle();
            }
            public void Write(ref EndianWriter BW)
            {
                BW.Write(i);
                BW.Write(j);
                BW.Write(k);
            }

            /// <summary>
            /// The I component of the vector.
            /// </summary>
            [Category("Values")]
            public float I { get { return i; } set { i = value; } }
            /// <summary>
            /// The J component of the vector.
            /// </summary>
            [Category("Values")]
            public float J { get { return j; } set { j = value; } }
            /// <summary>
            /// The K component of the vector.
            /// </summary>
            [Category("Values")]
            public float K { get { return k; } set { k = value; } }

            public override BaseObject Clone()
            {
                RealVector3D rv3d = new RealVector3D(name);
                rv3d.i = i;
                rv3d.j = j;
                rv3d.k = k;
                rv3d.SetMetaOffset(MetaOffset);
                rv3d.SetOffset(Offset);
                rv3d.SetMapOffset(MapOffset);
                rv3d.Name = Name;
                rv3d.SetType(Type);
                return rv3d;
            }
        }
        /// <summary>
        /// Defines an angle.
        /// </summary>
        public class Angle : BaseObject
        {
            float Value;
            
            public Angle(string name) : base (name) { size = 4; type = BaseObjectType.Angle; }
            /// <summary>
            /// Converts a value from degrees to radians and formats it for insertion into the map.
            /// </summary>
            /// <param name="angle"></param>
            /// <returns></returns>
            public float ConvertToRadian(float angle)
            {
                if (angle != 0)
                {
                    // The multiplier is pi/180, so an input of 90 gives about 1.5708.
                    double ang = 0.017453292519943295 * angle;
                    return (float)ang;
                }
                else return 0f;
            }

            /// <summary>
            /// Converts a value from radians to degrees for easy editing.
            /// </summary>
            /// <param name="angle"></param>
            /// <returns></returns>
            public float ConvertFromRadian(float angle)
            {
                // Rounding to float means a degrees round trip may differ from the input in the
                // last bits.
                return (float)((angle*180.0)/Math.PI); //180/pi
            }
            public void Read(ref EndianReader BR)
            {
                Value = BR.ReadSingle();
            }
            public void Write(ref EndianWriter BW)
            {
                BW.Write(Value);
            }

            #region Properties
            /// <summary>
            /// The angle in degrees.
            /// </summary>
            [Category("Values")]
            public float AngleInDegrees { get { return ConvertFromRadian(Value); } set { Value = ConvertToRadian(value); } }
            /// <summary>
            /// The angle in radians.
            /// </summary>
            [Category("Values")]
            public float AngleInRadians { get { return Value; } set { Value = value; } }
            #endregion

            public override BaseObject Clone()
            {
                Angle ang = new Angle(name);
                ang.Value = Value;
                ang.SetMetaOffset(MetaOffset);
                ang.SetOffset(Offset);
                ang.SetMapOffset(MapOffset);
                ang.Name = Name;
                ang.SetType(Type);
                return ang;
            }
        }
        /// <summary>
        /// Defines the rotation of the three primary axes of a 3D vector.
        /// </summary>
        public class RealEulerAngles3D : BaseObject
        {
            public Angle y;
            public Angle p;
            public Angle r;
            
            public RealEulerAngles3D(string name) : base(name) {
                y = new Angle(name); 
                p = new Angle(name); 
                r = new Angle(name); 
                size = 0xC;
                type = BaseObjectType.RealEulerAngles3D;
            }
            public void Read(ref EndianReader BR)
            {
                y.Read(ref BR);
                p.Read(ref BR);
                r.Read(ref BR);
            }
            public void Write(ref EndianWriter BW)
            {
                y.Write(ref BW);
                p.Write(ref BW);
                r.Write(ref BW);
            }

            #region Properties
            /// <summary>
            /// The yaw of the vector.(Y-Axis Rotation)
            /// </summary>
            [Category("Values")]
            public Angle Yaw { get { return y; } set { y = value; } }
            /// <summary>
            /// The pitch of the vector.(X-Axis Rotation)
            /// </summary>
            [Category("Values")]
            public Angle Pitch { get { return p; } set { p = value; } }
            /// <summary>
            /// The roll of the vector.(Z-Axis Rotation)
            /// </summary>
            [Category("Values")]
            public Angle Roll { get { return r; } set { r = value; } }
            #endregion

            public override BaseObject Clone()
            {
                RealEulerAngles3D rea3d = new RealEulerAngles3D(name);
                // The child angles are cloned so that the copy does not share Angle instances with
                // the original.
                rea3d.y = (Angle)y.Clone();
                rea3d.p = (Angle)p.Clone();
                rea3d.r = (Angle)r.Clone();
                rea3d.SetMetaOffset(MetaOffset);
                rea3d.SetOffset(Offset);
                rea3d.SetMapOffset(MapOffset);
                rea3d.Name = Name;
                rea3d.SetType(Type);
                return rea3d;
            }
        }
}
