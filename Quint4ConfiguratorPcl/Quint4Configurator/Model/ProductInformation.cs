/*
 * Product data holders: an asset list whose entries carry server path, category and language. The
 * constructor leaves AssetList null until assigned.
 */
using System.Collections.Generic;

namespace Quint4Configurator.Model
{
    public class ProductInformation
    {
        public List<AssetFile> AssetList { get; set; }

        public ProductInformation()
        {

        }
    }

    public class AssetFile
    {
        public string AssetServerPath { get; set; }
        public string AssetCategory { get; set; }
        public string Language { get; set; }
    }
}
