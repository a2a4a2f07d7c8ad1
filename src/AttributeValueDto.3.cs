using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Data record for an attribute value, keyed by an int id.
    /// </summary>
    public class AttributeValueDto : EntityDto<int>
    {
        public AttributeValueDto()
        {
        }
    }
}
