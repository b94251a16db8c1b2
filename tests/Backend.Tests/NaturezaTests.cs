/*
 * Checks Natureza's import of an operation nature record through insert, update, Pesquisa and
 * delete. The insert is read back with Localizar and compared field by field. For Pesquisa, only
 * the description column of its first row is checked.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class NaturezaTests
  {
    // A line in the layout that Natureza.IncluiDados reads (NatOperacao 7NAT01).
    static string Linha(string Denominacao, string EmiteDuplic, string Tipo, string CdTribIcm)
    {
      // The key takes 6 characters and the description 35, followed by single-character flags and
      // two-digit codes, for 53 characters. The texts "02", "03" and "01" load as the integers 2,
      // 3 and 1.
      return "7NAT01" + Denominacao.PadRight(35) + EmiteDuplic + "S" + Tipo + "N" + "NF" + "02" + "03" + CdTribIcm;
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      Natureza Nat = new Natureza();
      Assert.True(Nat.IncluiDados(Teste.Linha("I", Linha("Venda de mercadoria", "S", "2", "01")), Teste.Banco), Nat.Erro.Count > 0 ? Nat.Erro[0].ToString() : "");

      Natureza Lida = new Natureza { NatOperacao = "7NAT01" };
      Assert.True(Lida.Localizar(Teste.Banco), Lida.Erro.Count > 0 ? Lida.Erro[0].ToString() : "");
      Assert.Equal(("Venda de mercadoria", "S", "S", 2, "N", "NF", 2, 3, 1), (Lida.Denominacao, Lida.EmiteDuplic, Lida.BaixaEstoq, Lida.Tipo, Lida.Transf, Lida.CodEsp, Lida.CdTribIpi, Lida.CdTribIss, Lida.CdTribIcm));

      Assert.True(Nat.IncluiDados(Teste.Linha("A", Linha("Remessa", "N", "1", "09")), Teste.Banco), Nat.Erro.Count > 0 ? Nat.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Remessa", "N", 1, 9), (Lida.Denominacao, Lida.EmiteDuplic, Lida.Tipo, Lida.CdTribIcm));

      Assert.Equal("Remessa", new Natureza().Pesquisa("7NAT01", Teste.Banco).Tables[0].Rows[0]["Denominacao"]);

      // This delete line is just the six-character key, and D succeeds without the fields after
      // it.
      Assert.True(Nat.IncluiDados(Teste.Linha("D", "7NAT01"), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_Natureza WHERE NatOperacao='7NAT01'").Rows);
    }
  }
}
