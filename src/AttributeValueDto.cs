/*
 * Carries one attribute as a code with its string value, used in contact data lists.
 */
namespace VallaLio.Business.Mailing.Service.MailingContext
{
    using VallaLio.Seed.NLayer;
    using VallaLio.Seed.NLayer.Application;

    public class AttributeValueDto : EntityDto<int>
    {
        public string AttributeCode { get; set; }

        public string Value { get; set; }
    }
}
