using VallaLio.Seed.NLayer.Application;

namespace VallaLio.Business.Mailing.Service.MailingContext
{
    /// <summary>
    /// Transfer object keyed by an int identifier through EntityDto.
    /// </summary>
    public class AttributeValueDto : EntityDto<int>
    {
        public AttributeValueDto()
        {
        }
    }
}
