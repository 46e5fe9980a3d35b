/*
 * Lists the packaging types with their display texts and adds an extension that reads the
 * Description attribute of any enum value. NINGUNO is the same text PG_SolicitarMercaderia fills
 * in when an item has no packaging.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Mercaderia
{
    public static class S_Enumerador
    {
        public enum TiposEmbalaje
        {
            [Description("BALDE")]
            BALDE = 0,
            [Description("BIDON")]
            BIDON = 1,
            [Description("BIN")]
            BIN = 2,
            [Description("BOLSA")]
            BOLSA = 3,
            [Description("BOX PALET")]
            BOXPALET = 4,
            [Description("CAJA")]
            CAJA = 5,
            [Description("CESTO")]
            CESTO = 6,
            [Description("CONTAINER")]
            CONTAINER = 7,
            [Description("ESTUCHE")]
            ESTUCHE = 8,
            [Description("GRANEL")]
            GRANEL = 9,
            [Description("NINGUNO")]
            NINGUNO = 10,
            [Description("MALLA")]
            MALLA = 11,
            [Description("PAQUETE")]
            PAQUETE = 12,
            [Description("SACO")]
            SACO = 13
        }

        /// <summary>
        /// Returns null when the value has no named member, such as (TiposEmbalaje)99 or a
        /// combination of values, or when the member has no Description. TiposEmbalaje.BOXPALET
        /// gives "BOX PALET".
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute attr =
                           Attribute.GetCustomAttribute(field,
                             typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return null;
        }
    }
}
