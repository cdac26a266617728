/*
 * Checks how APIEndpoint builds URLs: the path parameter follows the path and comes before the
 * query, query values are URL-encoded in the order they were set, empty optional values are left
 * out, and only default parameters stay for the next GetURL.
 */
using DORLALIA.Helpers.APIEndpoints;

namespace DORLALIA.Tests;

public class ApiEndpointTests
{
    [Fact]
    public void Url_puts_path_first_encodes_values_and_leaves_out_empty_ones()
    {
        var endpoint = new APIEndpoint("http://host/API", "App/AddCheckIn");

        var url = endpoint.SetParam("fName", "Ann Lee").SetParamIfNotEmpty("email", "").SetParam("badgeId", "B&7").SetPathParam(5).GetURL();

        // The space becomes "+" and "&" becomes "%26", so neither can split the query; the empty
        // email set through SetParamIfNotEmpty leaves no key at all.
        Assert.Equal("http://host/API/App/AddCheckIn/5?fName=Ann+Lee&badgeId=B%267", url);
    }

    [Fact]
    public void Building_the_url_keeps_only_default_parameters_for_the_next_call()
    {
        var endpoint = new APIEndpoint("http://host/API", "App/SearchPeople").SetDefaultParam("includePicture", false);

        Assert.Equal("http://host/API/App/SearchPeople?includePicture=False&searchString=ann",
            endpoint.SetParam("searchString", "ann").GetURL());
        Assert.Equal("http://host/API/App/SearchPeople?includePicture=False", endpoint.GetURL());
    }
}
