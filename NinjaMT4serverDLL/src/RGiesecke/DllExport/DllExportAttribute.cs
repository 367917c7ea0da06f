using System;
using System.Runtime.InteropServices;

namespace RGiesecke.DllExport
{
    /// <summary>
    /// Marks a static method so that it will be exported from the assembly by DllExportAttribute (if running through the post build tool).
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false)]
    class DllExportAttribute : System.Attribute
    {
        /// <summary>
        /// Fields behind the properties; with the parameterless constructor they stay null and
        /// default.
        /// </summary>
        private CallingConvention m_callConvention;
        private string m_exportName;

        /// <summary>
        /// Marks the method to be exported with the same name as the method.
        /// </summary>
        public DllExportAttribute()
        { }

        /// <summary>
        /// Marks the method to be exported with the name provided in parameter <paramref name="exportName"/>.
        /// </summary>
        /// <param name="exportName"></param>
        public DllExportAttribute(string exportName)
            : this(exportName, CallingConvention.StdCall)
        { }

        /// <summary>
        /// Marks the method to be exported with the name provided in parameter <paramref name="exportName"/>.
        /// The method will use a calling convention as specified in parameter <paramref name="callingConvention"/>.
        /// </summary>
        public DllExportAttribute(string exportName, CallingConvention callingConvention)
        {
            // Set through the properties so named-argument use and constructor use store values
            // the same way.
            this.ExportName = exportName;
            this.CallingConvention = callingConvention;
        }

        /// <summary>
        /// Name of exported method.
        /// </summary>
        public string ExportName
        {
            get { return this.m_exportName; }
            set { this.m_exportName = value; }
        }

        /// <summary>
        /// Calling convention of exported method.
        /// </summary>
        public CallingConvention CallingConvention
        {
            get { return this.m_callConvention; }
            set { this.m_callConvention = value; }
        }
    }
}
