/*
 * Checks that LdItemNaoTravaMeta writes and deletes its row both locally and in the ERP table
 * pub.[ld-item-nao-trava-meta]. It also checks that a refusal from the ERP side comes back in Erro
 * as a message headed ItensMetaNaoValida.Incluir. The two tests use the same item with different
 * dates, so neither test's ERP row matches the other's date filter.
 */
using System;
using dba;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdItemNaoTravaMetaTests
  {
    static readonly DateTime Validade = new DateTime(2026, 3, 31), Outra = new DateTime(2026, 4, 30);

    /// <summary>
    /// Counts the ERP rows for item 6IT-NTM on the given date, which is written into the SQL as
    /// yyyy-MM-dd.
    /// </summary>
    static int Erp(DateTime Data)
    {
      return Teste.Consulta("SELECT * FROM pub.[ld-item-nao-trava-meta] WHERE [it-codigo]='6IT-NTM' AND [dt-validade]='" + Data.ToString("yyyy-MM-dd") + "'").Rows.Count;
    }

    [Fact]
    public void IncluiPesquisaEExclui()
    {
      LdItemNaoTravaMeta Item = new LdItemNaoTravaMeta { ItCodigo = "6IT-NTM", DtValidade = Validade };
      Assert.True(Item.Incluir(Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");

      Assert.True(new LdItemNaoTravaMeta { ItCodigo = "6IT-NTM", DtValidade = Validade }.Localizar(Teste.Banco));
      Assert.Equal(1, Erp(Validade));
      Assert.Single(new LdItemNaoTravaMeta().Pesquisa(Validade, "6IT-NTM", Teste.Banco).Tables[0].Rows);

      Assert.True(new LdItemNaoTravaMeta { ItCodigo = "6IT-NTM", DtValidade = Validade }.Excluir(Teste.Banco));
      Assert.False(new LdItemNaoTravaMeta { ItCodigo = "6IT-NTM", DtValidade = Validade }.Localizar(Teste.Banco));
      Assert.Equal(0, Erp(Validade));
    }

    [Fact]
    public void RecusaDoErpTrazSuaMensagem()
    {
      // A row that only the ERP holds: the local insert passes, the ERP's refuses it.
      new DbAcesso().execQueryUpdate("INSERT INTO pub.[ld-item-nao-trava-meta] VALUES ('6IT-NTM','2026-04-30')", Teste.Banco);

      LdItemNaoTravaMeta Item = new LdItemNaoTravaMeta { ItCodigo = "6IT-NTM", DtValidade = Outra };
      Assert.False(Item.Incluir(Teste.Banco));
      Assert.StartsWith("ItensMetaNaoValida.Incluir: Duplicate entry", Item.Erro[0].ToString());

      // Excluir still succeeds after the failed insert, and the ERP row for that date is gone
      // afterwards.
      Assert.True(Item.Excluir(Teste.Banco), Item.Erro.Count > 0 ? Item.Erro[0].ToString() : "");
      Assert.Equal(0, Erp(Outra));
    }
  }
}
