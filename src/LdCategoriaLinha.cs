/*
 * Maps one row of table ldp_ld_categoria_linha onto four properties and writes it back through a
 * DbAcesso instance; the row is identified by the pair CodCatLinha and CodGrLinha. Callers set the
 * two key properties and call Localizar, which loads the row into DsLdCategoriaLinha and the
 * properties. They then change Descricao or Ativo and call Modificar. Incluir and Excluir work
 * from the properties alone. Every public method reports failure by returning false or null and
 * leaving messages in the Erros list, exposed as Erro. IncluiDados drives the same methods from a
 * fixed-width text line and an operation code, choosing delete, update or insert.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;
namespace Tabelas
   {
      /// <summary>
      /// State carries over between calls: the key properties and the DataSet last filled by
      /// Localizar or Pesquisa are what Validar and the write methods read later.
      /// </summary>
      public class LdCategoriaLinha
       {
          #region Atributos
          /// <summary>
          /// Holds the last statement text; Validar overwrites it with its own duplicate-check
          /// query, which is why Incluir assigns its INSERT only after Validar returns.
          /// </summary>
          private string Sql = "";
          /// <summary>
          /// One data access object serves every query and command of this instance, and its Erros
          /// list is checked after each call.
          /// </summary>
          private DbAcesso dbAcess = new DbAcesso();
          /// <summary>
          /// Validar("mod") requires this to hold a table with at least one row, so Modificar
          /// depends on a prior successful Localizar or Pesquisa.
          /// </summary>
          private DataSet DsLdCategoriaLinha = new DataSet();
          /// <summary>
          /// Most public methods clear this on entry, so it normally reflects only the latest
          /// operation; IncluiDados chains several calls into it.
          /// </summary>
          private ArrayList Erros = new ArrayList();
          private Funcoes Funcoes = new Funcoes();
          #endregion

          #region Propriedades
          private int _CodCatLinha = 0;
          private int _CodGrLinha = 0;
          private string  _Descricao = "";
          /// <summary>
          /// New instances default to active, so an insert that never sets Ativo stores "True".
          /// </summary>
          private bool _Ativo = true;
          #endregion

          #region Metodos
          /// <summary> 
          ///  
          /// Funcao responsavel por incluir um registro na tabela LdCategoriaLinha
          ///  
          /// </summary> 
          public  bool Incluir(string Banco)
             {
                // A key pair that already exists makes Validar return false with a "ja cadastrado"
                // message, and no insert is sent.
                Erros.Clear();
                if (Validar("add",Banco) == false)
                  {
                     return false;
                  }

                Sql = "INSERT INTO ldp_ld_categoria_linha (CodCatLinha, CodGrLinha, Descricao, Ativo) "
                    + "     VALUES                 (@CodCatLinha,@CodGrLinha,@Descricao,@Ativo) ";
                dbAcess.addParam("@CodCatLinha",CodCatLinha);
                dbAcess.addParam("@CodGrLinha",CodGrLinha);
                dbAcess.addParam("@Descricao",Descricao);
                // The flag is sent as the text "True" or "False"; CarregaAtributos reads it back
                // with Convert.ToBoolean, which accepts those strings.
                dbAcess.addParam("@Ativo",Ativo.ToString());
                dbAcess.execQueryUpdate(Sql,Banco);
                // Only the first data-layer message is kept, prefixed with class and method name.
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("LdCategoriaLinha.Incluir: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary>  
          ///  
          /// Funcao responsavel por alterar um registro na tabela LdCategoriaLinha
          ///  
          /// </summary>  
          public  bool Modificar(string Banco)
             {
                Erros.Clear();
                // Validar only requires that some row is loaded in DsLdCategoriaLinha; the WHERE
                // clause below uses whatever key the properties hold now.
                if (Validar("mod",Banco) == false)
                  {
                     return false;
                  }

                // Only Descricao and Ativo change; the key pair locates the row and is not
                // rewritten.
                Sql = "UPDATE ldp_ld_categoria_linha SET Descricao=@Descricao,Ativo=@Ativo "
                    + " WHERE CodCatLinha=@CodCatLinha AND CodGrLinha=@CodGrLinha ";
                dbAcess.addParam("@CodCatLinha", CodCatLinha);
                dbAcess.addParam("@CodGrLinha", CodGrLinha);
                dbAcess.addParam("@Descricao",Descricao);
                dbAcess.addParam("@Ativo",Ativo.ToString());
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("LdCategoriaLinha.Modificar: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary> 
          ///  
          /// Funcao responsavel por excluir um registro na tabela LdCategoriaLinha
          ///  
          /// </summary> 
          public  bool Excluir(string Banco)
             {
                Erros.Clear();
                // Validar has no "del" branch, so the DELETE is issued whether or not a matching
                // row exists or was looked up.
                if (Validar("del",Banco) == false)
                  {
                     return false;
                  }

                Sql = " DELETE FROM ldp_ld_categoria_linha "
                + " WHERE CodCatLinha=@CodCatLinha AND CodGrLinha=@CodGrLinha ";
                dbAcess.addParam("@CodCatLinha", CodCatLinha);
                dbAcess.addParam("@CodGrLinha", CodGrLinha);
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("LdCategoriaLinha.Excluir: " + dbAcess.Erros[0].ToString());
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
               // Any status other than "mod" or "add" falls through to true.
               Erros.Clear();

      if ( Status == "mod")
         {
            // No tables means no loaded result is available, as on a fresh instance that still
            // holds the constructor's empty DataSet.
            if (DsLdCategoriaLinha.Tables.Count == 0)
               {
                   Erros.Add("LdCategoriaLinha.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                   return false;
               }
            // A lookup that ran but matched nothing leaves an empty table, reported separately
            // from the not-loaded case.
            if (DsLdCategoriaLinha.Tables[0].Rows.Count == 0)
               {
                   Erros.Add("LdCategoriaLinha.Validar: LdCategoriaLinha nao encontrado");
                   return false;
               }
         }
      if ( Status == "add" )
         {
            DataSet DsTemp = new DataSet();
            // The keys are ints, so they go into the text directly; for CodCatLinha 5 and
            // CodGrLinha 12 the filter reads CodCatLinha=5 AND CodGrLinha=12.
            Sql = "SELECT CodCatLinha, CodGrLinha FROM ldp_ld_categoria_linha "
                + " WHERE CodCatLinha=" + CodCatLinha.ToString() + " AND CodGrLinha=" + CodGrLinha.ToString() + " ";
            DsTemp = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
               {
                  // Unlike the write methods, this copies every data-layer message, without a
                  // class prefix.
                  Erros.AddRange(dbAcess.Erros);
                  return false;
               }
            if (DsTemp.Tables[0].Rows.Count > 0)
               {
                  Erros.Add("LdCategoriaLinha.Validar: LdCategoriaLinha ja cadastrado");
                  return false;
               }
         }

      return true;
   }

         /// <summary>  
         ///  
         /// Funcao responsavel por efetuar uma pesquisa na tabela LdCategoriaLinha
         ///  
         /// </summary>  
         public DataSet Pesquisa(string codGrLinha,string codCatLinha, string Banco)
           {
             // Returns null for unparsable codes and for a data-layer error alike, so callers must
             // test for null before reading tables.
             Erros.Clear();

             int grLinha;
             int catLinha;
             // Both codes must parse as Int32: "12" passes, while "", "abc" or a value beyond int
             // range stops here before any query. The group code comes first in the argument list.
             if (!int.TryParse(codGrLinha, out grLinha) || !int.TryParse(codCatLinha, out catLinha))
               {
                  Erros.Add("LdCategoriaLinha.Pesquisar: Codigo invalido");
                  return null;
               }

             Sql = "SELECT * FROM ldp_ld_categoria_linha "
                 + " WHERE CodGrLinha=" + grLinha.ToString() + " AND CodCatLinha=" + catLinha.ToString() + " ";

               // The result replaces DsLdCategoriaLinha without loading the properties, so a later
               // Modificar validates against this result.
               DsLdCategoriaLinha = dbAcess.execSql(Sql,Banco);
               if (dbAcess.Erros.Count > 0)
               {
                  Erros.Add("LdCategoriaLinha.Pesquisar: " + dbAcess.Erros[0].ToString());
                  return null;
               }               
               
               return DsLdCategoriaLinha;
            }

         /// <summary>  
         ///  
         /// Funcao responsavel por localizar um registro na tabela LdCategoriaLinha
         ///  
         /// </summary>  
         public bool Localizar(string Banco)
             {
                // Discards the previously loaded result before the new query runs.
                DsLdCategoriaLinha = new DataSet();
                Erros.Clear();

                Sql = "SELECT * FROM ldp_ld_categoria_linha "
                    + " WHERE CodCatLinha=" + CodCatLinha + " AND CodGrLinha=" + CodGrLinha + " ";

                DsLdCategoriaLinha = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("LdCategoriaLinha.Localizar: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
               
                // When no row matched this returns false with a "Nenhum registro" message; on
                // success every property, keys included, holds the stored values.
                if (CarregaAtributos() == false)
                    {
                        return false;
                    }
                 
                return true;
             }

          #region IntegracaoProgress
         /// <summary> 
         ///  
         /// Funcao responsavel por executar comandos (incluir,modificar,excluir) a partir de uma string vinda do progress
         ///  
         /// </summary> 
         public bool IncluiDados(DataRow drDados, string Banco)
            {

               // Set by a successful Localizar; for any operation other than "D" it chooses
               // between Modificar and Incluir.
               bool Existe = false;
               // Dados is fixed-width: cat 0-9, group 10-19, description 20-79, active flag at 80.
               // A short line is reported in Erro.
               try
               {
                   // A Dados shorter than 20 characters makes Substring throw; the catch clears
                   // the list so only that message remains.
                   CodCatLinha = Funcoes.getInt(drDados["Dados"].ToString().Substring(  0,10)); 
                   CodGrLinha = Funcoes.getInt(drDados["Dados"].ToString().Substring(  10,10)); 
               }
               catch(Exception e)
               {
                   Erro.Clear();
                   Erro.Add("LdCategoriaLinha.IncluiDados: " + e.Message.ToString());
                   return false;
               }
               // Only the exact code "D" deletes; any other value, empty included, is treated as
               // insert-or-update.
               if ( drDados["Operacao"].ToString() == "D")
                  {
                     if (Excluir(Banco) == false)
                        {
                           return false;
                        }
                  }
               else
                  {
                      // The lookup runs before the remaining fields are parsed because a
                      // successful load overwrites Descricao and Ativo with stored values; parsing
                      // afterwards lets the incoming line win. A failed lookup, whether for a
                      // missing row or a query error, leaves Existe false and leads to Incluir.
                      if (Localizar(Banco))
                          {
                            Existe = true;                          
                          }                                              

                    try
                    {
                           // Substring(20,60) needs 80 characters and Substring(80,1) needs 81, so
                           // a line of exactly 80 fails on the flag after the lookup has already
                           // run.
                           Descricao = Funcoes.getString(drDados["Dados"].ToString().Substring(20,60));
                           // Equals is case-sensitive, so only "S" sets active; "s", a blank or
                           // any other character stores inactive.
                           if (Funcoes.getString(drDados["Dados"].ToString().Substring(80,1)).Equals("S"))
                             {
                                 Ativo = true;
                             } 
                             else
                             {
                                 Ativo = false;                                 
                             }  
                    }
                    catch(Exception e)
                    {
                           // The list is not cleared here, so a not-found message left by
                           // Localizar can precede this one.
                           Erro.Add("LdCategoriaLinha.IncluiDados: " + e.Message.ToString());
                           return false;
                    }

                    // Modificar passes Validar because Localizar left the matched row loaded;
                    // Incluir runs its own duplicate check.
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
     public int CodCatLinha
       {
     	  get {return _CodCatLinha;}
          set {_CodCatLinha = value;}
       }
     public int CodGrLinha
       {
     	  get {return _CodGrLinha;}
          set {_CodGrLinha = value;}
       }
     public string            Descricao
       {
     	  get {return _Descricao;}
          set {_Descricao = value;}
       }
     public bool Ativo
       {
     	  get {return _Ativo;}
          set {_Ativo = value;}
       }
      /// <summary>
      /// Hands out the live list, and assigning a new list redirects where every method writes.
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
 // Reached from Localizar; only the first row of the first table is read, and further rows are
 // ignored.
 if (DsLdCategoriaLinha.Tables.Count ==0)
{
 Erros.Add("LdCategoriaLinha.CarregaAtributos: Nenhum registro foi encontrado");
return false;
}

if (DsLdCategoriaLinha.Tables[0].Rows.Count == 0)
{
 Erros.Add("LdCategoriaLinha.CarregaAtributos: Nenhum registro foi encontrado");
return false;
}

 try{
CodCatLinha = Funcoes.getInt(DsLdCategoriaLinha.Tables[0].Rows[0]["CodCatLinha"]);
CodGrLinha = Funcoes.getInt(DsLdCategoriaLinha.Tables[0].Rows[0]["CodGrLinha"]);
Descricao = Funcoes.getString(DsLdCategoriaLinha.Tables[0].Rows[0]["Descricao"]);
// Convert.ToBoolean accepts a bool or the strings "True" and "False" in any case; other text
// throws and is reported through the catch.
Ativo = Convert.ToBoolean(DsLdCategoriaLinha.Tables[0].Rows[0]["Ativo"]);
}catch (Exception ex)
    {
        Erros.Add("LdCategoriaLinha.CarregaAtributos: " + ex.Message);
        return false;
    }
return true;
}
#endregion
}
}
