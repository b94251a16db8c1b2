/*
 * Maps one row of ldp_ld_integrar_b2b_erro onto properties and writes it through a DbAcesso
 * instance; the row is identified by the four fields SerieDocto, NroDocto, ISequen and CdErro.
 * Localizar loads the row and its properties. Modificar then rewrites only Mensagem, Incluir first
 * checks the key for duplicates, and Excluir deletes by key. String key values placed into SELECT
 * text pass through EscaparTexto, while the write commands use parameters. IncluiDados turns a
 * fixed-width text line and an operation code into delete, update or insert. Failures surface as
 * false or null, with messages in Erros, exposed as Erro.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;
namespace Tabelas
   {
      /// <summary>
      /// Between calls the instance keeps the key properties and the DataSet last filled by
      /// Localizar or Pesquisa, which Validar reads for updates.
      /// </summary>
      public class LdIntegrarB2bErro
       {
          #region Atributos
          /// <summary>
          /// Validar overwrites this with its duplicate-check query, so each write method assigns
          /// its own statement after validation.
          /// </summary>
          private string Sql = "";
          private DbAcesso dbAcess = new DbAcesso();
          /// <summary>
          /// Validar("mod") needs this to hold a table with at least one row.
          /// </summary>
          private DataSet DsLdIntegrarB2bErro = new DataSet();
          /// <summary>
          /// Cleared on entry by most public methods; IncluiDados chains several calls into it.
          /// </summary>
          private ArrayList Erros = new ArrayList();
          private Funcoes Funcoes = new Funcoes();
          #endregion

          #region Propriedades
          /// <summary>
          /// The two numeric key parts default to 0 and the string parts to empty text, so an unset
          /// key searches for serieDocto = '' and nroDocto = ''.
          /// </summary>
          private int _ISequen = 0;
          private int _CdErro = 0;
          private string  _Mensagem = "";
          private string  _SerieDocto = "";
          private string  _NroDocto = "";
          #endregion

          #region Metodos
          /// <summary> 
          ///  
          /// Funcao responsavel por incluir um registro na tabela LdIntegrarB2bErro
          ///  
          /// </summary> 
          public  bool Incluir(string Banco)
             {
                Erros.Clear();
                if (Validar("add",Banco) == false)
                  {
                     return false;
                  }

                // All five values are parameters, so quotes in Mensagem or the document fields
                // need no escaping here.
                Sql = "INSERT INTO ldp_ld_integrar_b2b_erro (serieDocto,nroDocto,iSequen,cdErro,mensagem) "
                    + "     VALUES              (@SerieDocto,@NroDocto,@ISequen,@CdErro,@Mensagem) ";
                dbAcess.addParam("@SerieDocto",SerieDocto);
                dbAcess.addParam("@NroDocto",NroDocto);
                dbAcess.addParam("@ISequen",ISequen);
                dbAcess.addParam("@CdErro",CdErro);
                dbAcess.addParam("@Mensagem",Mensagem);
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     // Only the first data-layer message is kept, prefixed with class and method
                     // name.
                     Erros.Add("LdIntegrarB2bErro.Incluir: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary>  
          ///  
          /// Funcao responsavel por alterar um registro na tabela LdIntegrarB2bErro
          ///  
          /// </summary>  
          public  bool Modificar(string Banco)
             {
                Erros.Clear();
                // Requires a row loaded by Localizar or Pesquisa; the UPDATE below uses the
                // current key properties.
                if (Validar("mod",Banco) == false)
                  {
                     return false;
                  }

                // Only the message text changes; the four key columns locate the row.
                Sql = "UPDATE ldp_ld_integrar_b2b_erro SET mensagem=@Mensagem WHERE SerieDocto=@SerieDocto AND NroDocto=@NroDocto AND ISequen=@ISequen AND CdErro=@CdErro";
                dbAcess.addParam("@SerieDocto", SerieDocto);
                dbAcess.addParam("@NroDocto", NroDocto);
                dbAcess.addParam("@ISequen", ISequen);
                dbAcess.addParam("@CdErro", CdErro);
                dbAcess.addParam("@Mensagem",Mensagem);
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("LdIntegrarB2bErro.Modificar: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary> 
          ///  
          /// Funcao responsavel por excluir um registro na tabela LdIntegrarB2bErro
          ///  
          /// </summary> 
          public  bool Excluir(string Banco)
             {
                Erros.Clear();
                // Validar has no "del" branch, so the DELETE is issued without any prior lookup.
                if (Validar("del",Banco) == false)
                  {
                     return false;
                  }

                Sql = " DELETE FROM ldp_ld_integrar_b2b_erro WHERE SerieDocto=@SerieDocto AND NroDocto=@NroDocto AND ISequen=@ISequen AND CdErro=@CdErro ";
                dbAcess.addParam("@SerieDocto", SerieDocto);
                dbAcess.addParam("@NroDocto", NroDocto);
                dbAcess.addParam("@ISequen", ISequen);
                dbAcess.addParam("@CdErro", CdErro);
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("LdIntegrarB2bErro.Excluir: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary>  
          ///  
          /// Funcao responsavel por executar consistencias na execucao dos processos( incluir, modificar, excluir) no banco de dados
          ///  
          /// </summary>  
         private bool Validar(string Status,string Banco)
            {
               // Any status other than "mod" or "add" passes with true.
               Erros.Clear();

      if ( Status == "mod")
         {
            if (DsLdIntegrarB2bErro.Tables.Count == 0)
               {
                   Erros.Add("LdIntegrarB2bErro.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                   return false;
               }
            // An empty table means the last lookup ran but matched nothing.
            if (DsLdIntegrarB2bErro.Tables[0].Rows.Count == 0)
               {
                   Erros.Add("LdIntegrarB2bErro.Validar: Registro nao encontrado");
                   return false;
               }
         }
      if ( Status == "add" )
         {
            DataSet DsTemp = new DataSet();
            // Text keys are escaped and quoted while ints are written directly; for series A'1,
            // number 77, sequence 1 and error 5 the filter reads serieDocto = 'A''1' AND nroDocto
            // = '77' AND iSequen = 1 AND cdErro = 5.
            Sql = "SELECT serieDocto,nroDocto,iSequen,cdErro FROM ldp_ld_integrar_b2b_erro "
                + " WHERE serieDocto = '" + EscaparTexto(SerieDocto) + "' AND nroDocto = '" + EscaparTexto(NroDocto) + "' AND iSequen = " + ISequen.ToString() + " AND cdErro = " + CdErro.ToString() + " ";
            DsTemp = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
               {
                  // Copies every data-layer message unchanged, without a class prefix.
                  Erros.AddRange(dbAcess.Erros);
                  return false;
               }
            // An existing row with the same four-part key blocks the insert.
            if (DsTemp.Tables[0].Rows.Count > 0)
               {
                  Erros.Add("LdIntegrarB2bErro.Validar: Erro ja cadastrado");
                  return false;
               }
         }

      return true;
   }

         /// <summary>  
         ///  
         /// Funcao responsavel por efetuar uma pesquisa na tabela LdIntegrarB2bErro
         ///  
         /// </summary>  
         public DataSet Pesquisa(string codEstabel,string serieDocto, string nroDocto, int iSequen, int cdErro, string Banco)
           {
             Erros.Clear();

             // The filter is built from serieDocto, nroDocto, iSequen and cdErro. The result
             // replaces DsLdIntegrarB2bErro without loading the properties, so a later Modificar
             // validates against it.
             Sql = "SELECT * FROM ldp_ld_integrar_b2b_erro "
                 + " WHERE serieDocto = '" + EscaparTexto(serieDocto) + "' AND nroDocto = '" + EscaparTexto(nroDocto) + "' AND iSequen = " + iSequen + " AND cdErro = " + cdErro + " ";

               DsLdIntegrarB2bErro = dbAcess.execSql(Sql,Banco);
               if (dbAcess.Erros.Count > 0)
               {
                  Erros.Add("LdIntegrarB2bErro.Pesquisar: " + dbAcess.Erros[0].ToString());
                  // A data-layer error returns null, so callers must test for null before reading
                  // tables.
                  return null;
               }               
               
               return DsLdIntegrarB2bErro;
            }

         /// <summary>  
         ///  
         /// Funcao responsavel por localizar um registro na tabela LdIntegrarB2bErro
         ///  
         /// </summary>  
         public bool Localizar(string Banco)
             {
                // DataSet.Clear drops the rows of the previously loaded tables before the query;
                // the field is then replaced by the new result.
                DsLdIntegrarB2bErro.Clear();
                Erros.Clear();

                Sql = "SELECT * FROM ldp_ld_integrar_b2b_erro "
                    + " WHERE serieDocto = '" + EscaparTexto(SerieDocto) + "' AND nroDocto = '" + EscaparTexto(NroDocto) + "' AND iSequen = " + ISequen.ToString() + " AND cdErro = " + CdErro.ToString() + " ";

                DsLdIntegrarB2bErro = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("LdIntegrarB2bErro.Localizar: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
               
                // On success all five properties, keys included, hold stored values; a missing row
                // gives false with a "Nenhum registro" message.
                if (CarregaAtributos() == false)
                    {
                        return false;
                    }
                 
                return true;
             }

         /// <summary>
         /// Doubles every single quote so the value can sit between quotes in SQL text, turning a'b
         /// into a''b; null becomes an empty string.
         /// </summary>
         private static string EscaparTexto(string valor)
            {
               if (valor == null)
                  {
                     return "";
                  }
               return valor.Replace("'", "''");
            }

          #region IntegracaoProgress
         /// <summary> 
         ///  
         /// Funcao responsavel por executar comandos (incluir,modificar,excluir) a partir de uma string vinda do progress
         ///  
         /// </summary> 
         public bool IncluiDados(DataRow drDados, string Banco)
            {

               bool Existe = false;
               // Dados is fixed-width: seq 0-3, error 4-8, series 9-13, number 14-29, message
               // 30-99. A short line is reported in Erro.
               try
               {
                   // A Dados shorter than 30 characters makes one of these Substring calls throw;
                   // the catch clears the list so only that message remains.
                   ISequen = Funcoes.getInt(drDados["Dados"].ToString().Substring(  0,4)); 
                   CdErro = Funcoes.getInt(drDados["Dados"].ToString().Substring(  4,5)); 
                   SerieDocto = Funcoes.getString(drDados["Dados"].ToString().Substring(  9,5)); 
                   NroDocto = Funcoes.getString(drDados["Dados"].ToString().Substring(  14,16)); 
               }
               catch(Exception e)
               {
                   Erro.Clear();
                   Erro.Add("LdIntegrarB2bErro.IncluiDados: " + e.Message.ToString());
                   return false;
               }
               // Only the exact code "D" deletes by the parsed key; any other value inserts or
               // updates.
               if ( drDados["Operacao"].ToString() == "D")
                  {
                     if (Excluir(Banco) == false)
                        {
                           return false;
                        }
                  }
               else
                  {
                      // The lookup runs before Mensagem is parsed because a successful load
                      // overwrites Mensagem with the stored text, so the incoming text is applied
                      // afterwards. A missing row or a query error leaves Existe false and leads
                      // to Incluir.
                      if (Localizar(Banco))
                          {
                            Existe = true;                          
                          }                                              

                    try
                    {
                           // Substring(30,70) needs at least 100 characters; a line of exactly 30
                           // parses the key above but fails here, after the lookup has run.
                           Mensagem = Funcoes.getString(drDados["Dados"].ToString().Substring(30,70));
                    }
                    catch(Exception e)
                    {
                           // Not cleared, so a not-found message left by Localizar can precede
                           // this one.
                           Erro.Add("LdIntegrarB2bErro.IncluiDados: " + e.Message.ToString());
                           return false;
                    }

                    // Modificar passes Validar because Localizar left the matched row loaded;
                    // Incluir repeats the duplicate check.
                    if ( Existe )
                       {
                           if (Modificar(Banco) == false)
                              {
                                 return false;
                              }
                       }
                    else
                       {
                           if (Incluir(Banco) == false)
                              {
                                return false;
                              } 
                       }
                  }
            return true;
            }
         #endregion
          #endregion

     #region Acessar
     public string NroDocto
       {
     	  get {return _NroDocto;}
          set {_NroDocto = value;}
       }
     public string SerieDocto
       {
     	  get {return _SerieDocto;}
          set {_SerieDocto = value;}
       }
     public int ISequen
       {
     	  get {return _ISequen;}
          set {_ISequen = value;}
       }
     public int CdErro
       {
     	  get {return _CdErro;}
          set {_CdErro = value;}
       }
     public string Mensagem
       {
     	  get {return _Mensagem;}
          set {_Mensagem = value;}
       }
      /// <summary>
      /// Exposes the same list object the methods fill; assigning swaps the list they write to.
      /// </summary>
      public ArrayList Erro
       {
          get { return Erros; }
          set { Erros = value; }
       }
    #endregion
    #region Carregar Dados em Atributos
    /// <summary>

// ** Funcao responsavel por carregar todos os dados do DataSet para os atributos
/// 
/// </summary>
private bool CarregaAtributos()
{
 // Reached from Localizar; only the first row of the first table is read.
 if (DsLdIntegrarB2bErro.Tables.Count ==0)
{
 Erros.Add("LdIntegrarB2bErro.CarregaAtributos: Nenhum registro foi encontrado");
return false;
}

if (DsLdIntegrarB2bErro.Tables[0].Rows.Count == 0)
{
 Erros.Add("LdIntegrarB2bErro.CarregaAtributos: Nenhum registro foi encontrado");
return false;
}

 try{
ISequen = Funcoes.getInt(DsLdIntegrarB2bErro.Tables[0].Rows[0]["ISequen"]);
CdErro = Funcoes.getInt(DsLdIntegrarB2bErro.Tables[0].Rows[0]["CdErro"]);
Mensagem = Funcoes.getString(DsLdIntegrarB2bErro.Tables[0].Rows[0]["Mensagem"]);
SerieDocto = Funcoes.getString(DsLdIntegrarB2bErro.Tables[0].Rows[0]["SerieDocto"]);
NroDocto = Funcoes.getString(DsLdIntegrarB2bErro.Tables[0].Rows[0]["NroDocto"]);
}catch (Exception ex)
    {
        Erros.Add("LdIntegrarB2bErro.CarregaAtributos: " + ex.Message);
        return false;
    }
return true;
}
#endregion
}
}
