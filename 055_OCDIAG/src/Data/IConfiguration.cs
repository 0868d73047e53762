using System.Collections.Generic;

namespace OCDIAG.Data
{
    /// <summary>
    /// The tool's configuration as stored in config.xml.
    /// </summary>
    public interface IConfiguration
    {
        CommonConfigImpl Common { get; set; }

        List<Provider> Providers { get; set; }

        UIConfigImpl UI { get; set; }
    }
}
