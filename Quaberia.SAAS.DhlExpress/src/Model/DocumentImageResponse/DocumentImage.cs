using System;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.DocumentImageResponse {
    /// <summary>
    /// One image sent or received as a single base64 string in Content, which is never decoded
    /// here. Both enums start at 1, so an unset value stays null instead of becoming a member.
    /// Their numeric values are what Newtonsoft writes unless a string enum converter is
    /// configured, so renumbering or reordering members changes the wire output in that case. The
    /// DocumentTypeCodeEnum members repeat the codes listed on
    /// DocumentImageResponseDocuments.Function, but that property uses a different enum type.
    /// </summary>
    public class DocumentImage {
        /// <summary>
        /// Type of the image. Must be one of the predefined values.
        /// </summary>
        /// <value>Type of the image. Must be one of the predefined values.</value>
        [JsonProperty("typeCode")]
        public DocumentTypeCodeEnum? TypeCode { get; set; }

        /// <summary>
        /// Gets or Sets ImageFormat
        /// </summary>
        [JsonProperty("imageFormat")]
        public ImageFormatEnum? ImageFormat { get; set; }

        /// <summary>
        /// Single base64 encoded image
        /// </summary>
        /// <value>Single base64 encoded image</value>
        [JsonProperty("content")]
        public string Content { get; set; }

        
        /// <summary>
        /// Type of the image. Must be one of the predefined values.
        /// </summary>
        /// <value>Type of the image. Must be one of the predefined values.</value>
        public enum DocumentTypeCodeEnum : int
        {
            /// <summary>
            /// Enum INVEnum for INV
            /// </summary>
            INV = 1,
            
            /// <summary>
            /// Enum PNVEnum for PNV
            /// </summary>
            PNV = 2,
            
            /// <summary>
            /// Enum COOEnum for COO
            /// </summary>
            COO = 3,
            
            /// <summary>
            /// Enum CINEnum for CIN
            /// </summary>
            CIN = 4,
            
            /// <summary>
            /// Enum DCLEnum for DCL
            /// </summary>
            DCL = 5,
            
            /// <summary>
            /// Enum AWBEnum for AWB
            /// </summary>
            AWB = 6,
            
            /// <summary>
            /// Enum NAFEnum for NAF
            /// </summary>
            NAF = 7
        }

        /// <summary>
        /// Defines ImageFormat
        /// </summary>
        public enum ImageFormatEnum : int
        {
            /// <summary>
            /// Enum PdfEnum for PDF
            /// </summary>
            PDF = 1,
            
            /// <summary>
            /// Enum PngEnum for PNG
            /// </summary>
            PNG = 2,
            
            /// <summary>
            /// Enum GifEnum for GIF
            /// </summary>
            GIF = 3,
            
            /// <summary>
            /// Enum TiffEnum for TIFF
            /// </summary>
            TIFF = 4,
            
            /// <summary>
            /// Enum JpegEnum for JPEG
            /// </summary>
            JPEG = 5
        }

    }
}
