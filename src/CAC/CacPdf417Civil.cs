/*
 * Declares a PDF417 parser for civilian ID cards that passes "IndividualDependent" to
 * CivilBaseCacPaser and adds nothing else.
 */
using System;
using SELVARIA;
using SELVARIA.CAC;

namespace SELVARIA.CAC
{
	[CACPDF417Parser("DoD/Uniformed Services Civilian ID Card", Priority = 1, Guid = "{B6106BA0-B704-4FE0-B92C-EB0D2D54FA50}")]
	public class CacPdf417Civil : CivilBaseCacPaser
	{
		public CacPdf417Civil() : base("IndividualDependent") { }
	}
}
