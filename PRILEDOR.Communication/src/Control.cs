/*
 * Holds a control's four-byte address and a one-byte flags field, and offers the address as a
 * dotted string and single flags as booleans. Getters test one bit of the flags byte with a mask.
 * Setters turn the byte into an array through BinaryConverter, change one element and convert it
 * back. Registrado works differently: it reserves the value 0xff to mean "not registered".
 */
using System;
using PRILEDOR.Utils.Converters;

namespace PRILEDOR.Communication
{
    public class Control
    {
        /// <summary>
        /// Four bytes when set through DireccionToString; the Direccion setter stores any array it
        /// is given.
        /// </summary>
        private byte[] direccion;
        private byte properties;

        public string DireccionToString
        {
            get
            {
                return String.Format("{0}.{1}.{2}.{3}",
                Direccion[0], Direccion[1], Direccion[2], Direccion[3]);
            }
            set
            {
                direccion = new byte[4];
                direccion[0] = Convert.ToByte(value.Split('.')[0]);
                direccion[1] = Convert.ToByte(value.Split('.')[1]);
                direccion[2] = Convert.ToByte(value.Split('.')[2]);
                direccion[3] = Convert.ToByte(value.Split('.')[3]);
            }
        }

        public byte[] Direccion
        {
            get { return direccion; }
            set { direccion = value; }
        }

        public byte Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        public bool Habilitado
        {
            // Each getter tests one mask. For example, properties 0x05 reads Habilitado true,
            // Sirena false and Luces true.
            get { return Convert.ToBoolean(properties & 0x01); }
            set
            {
                bool[] bools = BinaryConverter.ToBoolArray(properties);
                bools[0] = value;
                properties = BinaryConverter.ToByte(bools, 0);
            }
        }

        public bool Sirena
        {
            get { return Convert.ToBoolean(properties & 0x02); }
            set
            {
                bool[] bools = BinaryConverter.ToBoolArray(properties);
                bools[1] = value;
                properties = BinaryConverter.ToByte(bools, 0);
            }
        }

        public bool Luces
        {
            get { return Convert.ToBoolean(properties & 0x04); }
            set
            {
                bool[] bools = BinaryConverter.ToBoolArray(properties);
                bools[2] = value;
                properties = BinaryConverter.ToByte(bools, 0);
            }
        }

        public bool Robado
        {
            get { return Convert.ToBoolean(properties & 0x08); }
            set
            {
                bool[] bools = BinaryConverter.ToBoolArray(properties);
                bools[3] = value;
                properties = BinaryConverter.ToByte(bools, 0);
            }
        }

        public bool Perdido
        {
            get { return Convert.ToBoolean(properties & 0x10); }
            set
            {
                bool[] bools = BinaryConverter.ToBoolArray(properties);
                bools[4] = value;
                properties = BinaryConverter.ToByte(bools, 0);
            }
        }

        public bool Registrado
        {
            // Only the whole byte 0xff counts as unregistered. With that value every single-bit
            // getter above also returns true.
            get { return !(properties == 0xff); }
            set
            {
                // Setting true sets bit 5; an unregistered control (0xff) starts again from no
                // flags, so that it reads as registered.
                if (value)
                {
                    bool[] bools = BinaryConverter.ToBoolArray(properties == 0xff ? (byte)0 : properties);
                    bools[5] = value;
                    properties = BinaryConverter.ToByte(bools, 0);
                }
                else
                    properties = 0xff;
            }
        }
    }
}
