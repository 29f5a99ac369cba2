using Microsoft.VisualStudio.Modeling.Design;

#region StateKind
namespace Company.LanguageSM
{
	[global::System.CLSCompliant(true)]
	public enum StateKind
	{
		[DescriptionResource(@"Company.LanguageSM.StateKind/Normal.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), @"Company.LanguageSM.GeneratedCode.DomainModelResx")]
		Normal = 0,
		[DescriptionResource(@"Company.LanguageSM.StateKind/Initial.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), @"Company.LanguageSM.GeneratedCode.DomainModelResx")]
		Initial = 1,
		[DescriptionResource(@"Company.LanguageSM.StateKind/Final.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), @"Company.LanguageSM.GeneratedCode.DomainModelResx")]
		Final = 2,
	}
}
#endregion // StateKind
