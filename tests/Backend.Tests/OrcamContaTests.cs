/*
 * Checks OrcamConta's import of a yearly record of twelve monthly values through insert, update
 * and delete. Linha derives the months from a base so each expected value can be computed. The
 * reads spot-check a few months rather than all twelve.
 */
using System;
using System.Text;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class OrcamContaTests
  {
    // A line in the layout that OrcamConta.IncluiDados reads: the key, the account and twelve
    // monthly values, month n worth n times Base.
    static string Linha(string ContaContabil, decimal Base)
    {
      // The key part is 4+5+8+8+8 characters and the account is padded to 17, so the months start
      // at position 50 and take 12 each, for 194 characters.
      StringBuilder Texto = new StringBuilder("2026" + "7ORC " + "7CT01   " + "00007001" + "7SC01   " + ContaContabil.PadRight(17));
      // InvariantCulture keeps the point as separator whatever the machine culture. With base
      // 100.25, month 6 is 601.50, written as "000000601.50".
      for (int Mes = 1; Mes <= 12; Mes++) Texto.Append((Base * Mes).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).PadLeft(12, '0'));
      return Texto.ToString();
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      OrcamConta Orcam = new OrcamConta();
      Assert.True(Orcam.IncluiDados(Teste.Linha("I", Linha("7.1.01", 100.25m)), Teste.Banco), Orcam.Erro.Count > 0 ? Orcam.Erro[0].ToString() : "");

      OrcamConta Lido = new OrcamConta { AnoFiscal = 2026, EpCodigo = 7001, TipoOrcam = "7ORC", CtCodigo = "7CT01", ScCodigo = "7SC01" };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      // With base 100.25, month 12 is 12 × 100.25 = 1203.00, which compares equal to 1203.
      Assert.Equal(("7.1.01", 100.25m, 200.5m, 601.5m, 1203m), (Lido.ContaContabil, Lido.VlOrc1, Lido.VlOrc2, Lido.VlOrc6, Lido.VlOrc12));

      Assert.True(Orcam.IncluiDados(Teste.Linha("A", Linha("7.2.02", 10m)), Teste.Banco), Orcam.Erro.Count > 0 ? Orcam.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("7.2.02", 10m, 70m, 110m, 120m), (Lido.ContaContabil, Lido.VlOrc1, Lido.VlOrc7, Lido.VlOrc11, Lido.VlOrc12));

      Assert.True(Orcam.IncluiDados(Teste.Linha("D", Linha("", 0m)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_orcam_conta WHERE EpCodigo=7001").Rows);
    }
  }
}
