/*
 * One additional image entry with large, main and video slots, each an Image object; a slot is
 * written to JSON only when it has a Value or a URL.
 */
using Newtonsoft.Json;

namespace Quaberia.Ecommerce.Bluepark.API.Model.Products
{
    public class AdditionalImages
    {
        [JsonProperty("large_image")]
        public Image LargeImage { get; set; } = new Image();
        /// <summary>
        /// The default instance is never null, so the emptiness of Value and URL decides; a
        /// Modified time alone does not count.
        /// </summary>
        public bool ShouldSerializeLargeImage() => LargeImage != null && (!string.IsNullOrEmpty(LargeImage.Value) || !string.IsNullOrEmpty(LargeImage.URL));

        [JsonProperty("main_image")]
        public Image MainImage { get; set; } = new Image();
        public bool ShouldSerializeMainImage() => MainImage != null && (!string.IsNullOrEmpty(MainImage.Value) || !string.IsNullOrEmpty(MainImage.URL));

        [JsonProperty("video")]
        public Image Video { get; set; } = new Image();
        public bool ShouldSerializeVideo() => Video != null && (!string.IsNullOrEmpty(Video.Value) || !string.IsNullOrEmpty(Video.URL));
    }
}
